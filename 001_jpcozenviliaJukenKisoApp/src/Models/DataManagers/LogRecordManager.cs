/*
 * Buffers log records in memory, hands them out in batches for sending, and persists the unsent
 * buffer to a JSON file in a per-member folder of app storage. Records are added with Pool. A
 * sender calls BeginTransactionPullRecords, then CommitPulledRecords on success or
 * RollOverPulledRecords on failure, which puts the batch back at the front. LoadAsync and
 * SaveAsync move the buffer between memory and the file, masking the user key on disk. One
 * single-slot semaphore guards the buffer and the transaction state across all of these methods.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using jp.co.zenvilia.KzemiApiClient.Definitions;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using System.Web;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class LogRecordManager : DataManagerBase<StoredLogRecords>, IContentLoadable, IContentSaveable
    {
        private static LogRecordManager singletonInstance = null;
        public static LogRecordManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new LogRecordManager();
                }
                return singletonInstance;
            }
        }

        // ログレコード
        public List<LogRecord> Records
        {
            get
            {
                return Data.Logs;
            }
        }

        /// <summary>
        /// Single-slot and not reentrant. A method that already holds it must call ClearInternal,
        /// never Clear, or it would wait on itself forever. Every method releases it in a finally,
        /// including on early returns.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        private LogRecordManager() : base()
        {
            // Starts with an empty list, so Pool and Records work before any load.
            ClearInternal();
        }

        // データと保存先のファイルを削除する
        public override void Clear()
        {
            try
            {
                semaphore.Wait();
                ClearInternal();
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Unlocked reset, used by the constructor and by Clear and LoadAsync, which already hold
        /// the semaphore. It empties the old list, runs the base reset, then installs a fresh empty
        /// list so Data is not left null afterwards.
        /// </summary>
        private void ClearInternal()
        {
            if (Data?.Logs?.Count > 0)
            {
                Data.Logs.Clear();
            }
            base.Clear();
            Data = new StoredLogRecords() { Logs = new List<LogRecord>() };
        }

        // ログ情報を蓄える
        public void Pool(LogRecord record)
        {
            try
            {
                semaphore.Wait();
                // Appends at the tail, so records keep their arrival order. While a batch is out,
                // new records go to this list, and a rollback later appends them after the batch.
                Data.Logs.Add(record);
            }
            finally
            {
                semaphore.Release();
            }
        }


        /// <summary>
        /// ログの取り出しを行う。
        /// 処理進行中にpool メソッドが呼ばれても受け付けられるようにLogRecordsの参照を
        /// pull 対象のリストにたらいまわしすることにより、リストをロックしないようにしている。
        /// トランザクションが進行中はcountの数が変わっても毎回同じ値を返す。
        /// </summary>
        private List<LogRecord> tranRecord = null;
        /// <summary>
        /// True from a successful pull until commit or rollback; tranRecord holds the batch for
        /// that whole span.
        /// </summary>
        private bool isTransactionRunning = false;

        public List<LogRecord> BeginTransactionPullRecords(int count)
        {
            try
            {
                semaphore.Wait();
                // A repeat pull before commit or rollback returns the same batch whatever count is
                // passed, so a retried send resends identical records.
                if (isTransactionRunning)
                {
                    //pullフェーズが進行中の場合、以前と同じデータを返す
                    return tranRecord;
                }

                // 対象データがあるか確認
                if (Data?.Logs?.Count > 0)
                {
                    // データがAPIで送信可能な件数以下の場合
                    if (Data.Logs.Count <= count)
                    {
                        // recordsを全部移動する
                        tranRecord = Data.Logs.GetRange(0, Data.Logs.Count);
                        // GetRange returns a new list, so clearing the buffer leaves the batch
                        // intact.
                        Data.Logs.Clear();
                        isTransactionRunning = true;
                        return tranRecord;
                    }
                    else
                    {
                        // recordsからAPIで送信可能な件数分移動する
                        tranRecord = Data.Logs.GetRange(0, count);
                        // Example: with 5 buffered and count 3, the batch holds the first 3 and 2
                        // stay buffered. A count of 0 yields an empty batch that still starts a
                        // transaction, and a negative count makes GetRange throw.
                        Data.Logs.RemoveRange(0, count);
                        isTransactionRunning = true;
                        return tranRecord;
                    }
                }
                // When nothing is buffered, this returns null and no transaction starts, so no
                // commit or rollback is needed.
                return null;
            }
            finally
            {
                semaphore.Release();
            }
        }

        //ログ送信完了後に、PullしたLogRecordを削除する
        public void CommitPulledRecords()
        {
            try
            {
                semaphore.Wait();
                // Dropping the reference discards the sent batch, which was already removed from
                // the buffer at pull time.
                tranRecord = null;
                isTransactionRunning = false;
            }
            finally
            {
                semaphore.Release();
            }
        }

        //ログ送信失敗時に、PullしたLogRecordを呼び戻す
        public void RollOverPulledRecords()
        {
            try
            {
                semaphore.Wait();
                // Example: a batch [a, b, c], with d pooled during the send, gives [a, b, c, d],
                // keeping the original order. The batch list itself becomes the new buffer.
                if (tranRecord?.Count > 0)
                {
                    // tranRecordに前回データ残留分を移し替える
                    if (Data.Logs?.Count > 0)
                    {
                        tranRecord.AddRange(Data.Logs);
                    }
                    Data.Logs = tranRecord;
                }
                // Reset even when there was no batch, so a rollback after an empty pull just ends
                // the transaction.
                tranRecord = null;
                isTransactionRunning = false;
            }
            finally
            {
                semaphore.Release();
            }
        }


        /// <summary>
        /// ログを保持している端末内格納ファイルの読込みを行う
        /// （非同期処理）
        /// </summary>
        /// <returns>true:成功</returns>
        public async Task<bool> LoadAsync()
        {
            // Declared outside the try so every catch can put the furthest path reached into the
            // debug info. Both are null if the failure comes before the folder is prepared.
            string dirPath = null;
            string filePath = null;

            try
            {
                semaphore.Wait();

                // ユーザID確認
                if(String.IsNullOrEmpty(KzemiApi.Auth.UserId))
                {
                    // With no user id, this returns false and leaves the buffer as it is; the
                    // finally still releases the semaphore.
                    return false;
                }

                // File work runs on a pool thread. Paths are kept outside the lambda so the
                // error handlers can report them.
                await Task.Run(async () =>
                {
                    // 指定暗号化IDで当アプリのストレージを取得
                    dirPath = PrepareDirecotry();
                    filePath = Path.Combine(dirPath, "StoredLogRecords.json");

                    // データファイルが存在しない場合
                    if (!File.Exists(filePath))
                    {
                        // レコード情報を初期化
                        ClearInternal();
                    }
                    else
                    {
                        // データファイルから文字列取得
                        string textJson = await File.ReadAllTextAsync(filePath, System.Text.Encoding.UTF8);
                        // 文字列からレコード情報オブジェクトに変換
                        Data = JsonUtil.DeserializeObject<StoredLogRecords>(textJson, true);
                    }
                }).ConfigureAwait(false);

                // The file holds masked user keys, so each loaded record is given the current user
                // id again.
                if (Data.Logs.Count > 0)
                {
                    foreach (LogRecord record in Data.Logs)
                    {
                        record.UserKey = KzemiApi.Auth.UserId;
                    }
                }

                return true;
            }
            catch (IOException e)
            {
                // A full disk gets its own storage message and code. Any other IO failure falls
                // back to the generic code shared with the last catch.
                if (AppExceptionHandler.IsDiskFullException(e))
                {
                    throw new AppException(
                        AppDialogMessage.MESSAGE_STORAGE_OVER_ERROR,
                        e,
                        AppExceptionType.ApplicationErrorPage,
                        AppError.AE02_1002_0001,
                        debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                    );
                }

                throw new AppException(e,
                    AppExceptionType.ApplicationErrorPage,
                    AppError.AE02_1002_2100,
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                );
            }
            catch (OutOfMemoryException e)
            {
                // Running out of memory while reading gets a dialog with a fixed title and button
                // text, and its own error code.
                throw new AppException(
                    "エラー",
                    AppDialogMessage.MESSAGE_MEMORY_OVER_ERROR,
                    "閉じる",
                    e,
                    AppExceptionType.ApplicationErrorPage,
                    AppError.AE02_1002_0002,
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                );
            }
            catch (Exception e)
            {
                throw new AppException(e,
                    AppExceptionType.ApplicationErrorPage,
                    AppError.AE02_1002_2100,
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                );
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// レコード情報を保持している端末内格納ファイルに
        /// ログ情報を格納する
        /// （非同期処理）
        /// </summary>
        /// <returns>true:成功</returns>
        public async Task<bool> SaveAsync()
        {
            string dirPath = null;
            string filePath = null;

            try
            {
                semaphore.Wait();

                // ユーザID確認
                if (String.IsNullOrEmpty(KzemiApi.Auth.UserId))
                {
                    return false;
                }

                // 保存時はユーザキーを伏字にする
                if (Data.Logs.Count > 0)
                {
                    // The user key is masked before serialising, so the stored JSON holds the mask
                    // in its place. It is restored below once the write completes.
                    foreach (LogRecord record in Data.Logs)
                    {
                        record.UserKey = "********";
                    }
                }

                // Serialising and writing run on a pool thread while the semaphore is still held,
                // so a concurrent Pool call waits instead of changing the list mid-write.
                await Task.Run(async () =>
                {
                    // 指定暗号化IDで当アプリのストレージを取得
                    dirPath = PrepareDirecotry();

                    // レコード情報アプリ内格納ファイル名
                    filePath = Path.Combine(dirPath, "StoredLogRecords.json");
                    // レコード情報オブジェクトから文字列に変換
                    string textJson = JsonUtil.SerializeObject<StoredLogRecords>(Data, true);

                    // レコード情報ファイルに文字列を出力
                    await File.WriteAllTextAsync(filePath, textJson, System.Text.Encoding.UTF8);
                }).ConfigureAwait(false);

                // Restores the live user id, so records in memory carry it again for sending.
                if (Data.Logs.Count > 0)
                {
                    foreach (LogRecord record in Data.Logs)
                    {
                        record.UserKey = KzemiApi.Auth.UserId;
                    }
                }

                return true;
            }
            catch (IOException e)
            {
                if (AppExceptionHandler.IsDiskFullException(e))
                {
                    throw new AppException(
                        AppDialogMessage.MESSAGE_STORAGE_OVER_ERROR,
                        e,
                        AppExceptionType.ApplicationErrorPage,
                        AppError.AE02_1002_0003,
                        debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                    );
                }

                throw new AppException(e,
                    AppExceptionType.ApplicationErrorPage,
                    AppError.AE02_1002_2100,
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                );
            }
            catch (OutOfMemoryException e)
            {
                throw new AppException(
                    "エラー",
                    AppDialogMessage.MESSAGE_MEMORY_OVER_ERROR,
                    "閉じる",
                    e,
                    AppExceptionType.ApplicationErrorPage,
                    AppError.AE02_1002_0004,
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
                );
            }
            catch (Exception e)
            {
                throw new AppException(e,
                   AppExceptionType.ApplicationErrorPage,
                   AppError.AE02_1002_2100,
                   debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath)
               );
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// The encrypted member id is URL-encoded so it can serve as a single folder name under the
        /// app data directory, giving each member a separate log file. The folder is created when
        /// absent.
        /// </summary>
        private string PrepareDirecotry()
        {
            string archiveDir = HttpUtility.UrlEncode(Aws.EncryptedMemberId);
            string dirPath = Path.Combine(FileSystem.Current.AppDataDirectory, archiveDir);
            if(!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            return dirPath;
        }
    }
}
