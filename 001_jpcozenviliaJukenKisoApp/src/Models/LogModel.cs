/*
 * Collects usage log records in memory and sends them to the log API in batches, with one
 * SemaphoreSlim(1,1) serialising every access to the record store. Pool builds a LogRecord from a
 * screen, an action and optional fields, then validates it and hands it to LogRecordManager on a
 * background task. ToggleAutoLoggingEnabledAsync(true) starts a periodic timer, creates a learning
 * session ID and loads stored records, and sending happens only while that flag is on. Each tick
 * calls SendRemainingLogAsync, which pulls up to MaxCount records at a time, sends them with one
 * session-refresh retry, commits or rolls them over, and persists the store after any success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// ログに関するModel
    /// </summary>
    public class LogModel : BaseModel
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static LogModel singletonInstance;

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static LogModel Instance
        {
            get
            {
                // Created on first access; the timer, the semaphore and the session ID all live on
                // this one instance.
                if (singletonInstance == null)
                {
                    singletonInstance = new LogModel();
                }

                return singletonInstance;
            }
        }

        /// <summary>
        /// 画面ID
        /// </summary>
        public static class ScreenIdEn
        {
            public const string JK203 = "JK203";
        }

        /// <summary>
        /// アクション種別
        /// </summary>
        public static class ActionTypeEn
        {
            public const string DISP = "DISP";
            public const string BTDW = "BTDW";
        }

        /// <summary>
        /// アクション対象
        /// </summary>
        public static class ObjectTypeEn
        {
            public const string subunit = "subunit";
        }

        /// <summary>
        /// タグのキー
        /// </summary>
        public static class EventInfoKeyEn
        {
            public const string unit_cd = "unit_cd";
            public const string subunit_cd = "subunit_cd";
            public const string nigate = "nigate";
        }

        /// <summary>
        /// セマフォ
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// ログのタグ形式パターン
        /// </summary>
        private readonly Regex paramsLogTagsPattern = new Regex(@"^[!-<>-~]{1,30}=[^= ]{0,100}( [!-<>-~]{1,30}=[^= ]{0,100}){0,9}$");

        /// <summary>
        /// 自動ログ記録処理が実行中かどうか
        /// </summary>
        public bool IsAutoLoggingRunning { get; private set; }

        /// <summary>
        /// ログの有無
        /// </summary>
        public bool IsLogEnabled
        {
            get
            {
                // Logging counts as enabled only when the configured status is exactly "0"; a
                // missing config or log section gives false.
                return string.Equals(AppConfigManager.Instance.AppConfig?.Log?.Status, "0");
            }
        }

        /// <summary>
        /// 自動ログ記録機能のログ送信処理、ログ記録処理実行の間隔（ms）
        /// </summary>
        private int Interval
        {
            get
            {
                // The configured value is in seconds and defaults to 120, giving 120000 ms. It is
                // read only when the timer is created.
                return (AppConfigManager.Instance.AppConfig?.Log?.Interval ?? 120) * 1000;
            }
        }

        /// <summary>
        /// 一度に送信する最大件数
        /// </summary>
        private int MaxCount
        {
            get
            {
                // A batch size of 50 applies when the config or its log section is missing.
                return AppConfigManager.Instance.AppConfig?.Log?.MaxCount ?? 50;
            }
        }

        /// <summary>
        /// 学習セッションID
        /// </summary>
        public string LearnSessionId { get; private set; }

        /// <summary>
        /// タイマー
        /// </summary>
        private Timer timer;

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private LogModel()
        {
        }

        /// <summary>
        /// 自動ログ記録のオンオフを切り替えます。
        /// </summary>
        /// <param name="isEnabled">自動ログ記録を行うかどうか</param>
        public async Task ToggleAutoLoggingEnabledAsync(bool isEnabled)
        {
            try
            {
                // Holding the semaphore keeps enabling and disabling from overlapping with
                // sending, storing or pooling. Each enable produces a new LearnSessionId from a
                // SHA-256 hash of the current time to the millisecond plus "APP_ID", so records
                // pooled afterwards carry the new session.
                await semaphore.WaitAsync();

                // ログ記録機能を有効にする場合
                if (isEnabled)
                {
                    // 学習セッションIDを生成
                    LearnSessionId = EncryptionUtil.ByteHashToString(
                        EncryptionUtil.GetSHA256Hash(DateTimeUtil.NowToString("yyyyMMddHHmmssfff") + "APP_ID"), false);

                    // タイマーを開始していない場合はタイマー開始
                    if (timer == null)
                    {
                        // A due time of 0 makes the first tick fire at once, then every Interval
                        // ms. The timer is created only once and is not stopped when logging is
                        // disabled; ticks then return early because IsAutoLoggingRunning is false.
                        timer = new Timer(Timer_Tick, null, 0, Interval);
                    }

                    // ログを読み込み
                    await DataManagerLoader.LoadParallel(LogRecordManager.Instance);

                    // Set only after the records have loaded; if the load throws, the catch skips
                    // this line and the flag keeps its earlier value.
                    IsAutoLoggingRunning = true;
                }
                // ログ記録機能を無効にする場合
                else
                {
                    // Cleared before the save, so a tick waiting on the semaphore finds it false
                    // and sends nothing.
                    IsAutoLoggingRunning = false;

                    // 記録しているログを永続化しておく
                    await DataManagerLoader.SaveParallel(LogRecordManager.Instance);
                }
            }
            catch (Exception e)
            {
                // Errors are reported and swallowed, so callers are not told that toggling failed.
                AppCenterUtil.TrackError(e);
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// ログ記録機能が有効かどうかとメンテナンス措置を考慮し、ログを送信します。
        /// </summary>
        /// <returns>true: ログ送信完了、またはログ送信する必要がない、false: ログ送信を失敗</returns>
        private async Task<bool> SendLogAsync()
        {
            // Returning false when logging is off ends the sending loop in SendRemainingLogAsync.
            if (!IsLogEnabled)
            {
                return false;
            }

            try
            {
                // Refreshes the app config first so the maintenance check below uses current
                // values.
                await AppStateModel.Instance.UpdateAppConfigAsync(false);
                if (AppConfigManager.Instance.AppConfig.IsInLogMaintenance())
                {
                    return false;
                }

                // Pulls up to MaxCount records into a pending transaction; a successful send
                // commits them, while a failed send or an exception rolls them over.
                List<LogRecord> logs = LogRecordManager.Instance.BeginTransactionPullRecords(MaxCount);

                if (logs?.Count > 0)
                {
                    // ログを送信
                    var result = await RequestApiAsync(logs);
                    if (result)
                    {
                        LogRecordManager.Instance.CommitPulledRecords();

                        return true;
                    }
                    else
                    {
                        LogRecordManager.Instance.RollOverPulledRecords();

                        return false;
                    }
                }

                // Nothing was pulled, which counts as success.
                return true;
            }
            catch (Exception e)
            {
                AppCenterUtil.TrackError(e);

                // An API error that survives the retry lands here, so the pulled records are
                // rolled over rather than committed.
                LogRecordManager.Instance.RollOverPulledRecords();

                return false;
            }
        }

        /// <summary>
        /// 残りのログを送信します。
        /// </summary>
        /// <returns>true: 成功、false: 失敗</returns>
        public async Task<bool> SendRemainingLogAsync()
        {
            try
            {
                // The semaphore is held for the whole drain, so Pool tasks and toggling wait until
                // sending finishes.
                await semaphore.WaitAsync();

                // The sending loop runs on a thread-pool task while this method keeps holding the
                // semaphore.
                return await Task.Run(async () =>
                {
                    var result = true;
                    var isSendOnce = false;

                    // ログ記録機能が無効の場合は、記録されているログを送信せず成功を返す
                    if (!IsAutoLoggingRunning || !IsLogEnabled)
                    {
                        // Stored records are kept, not discarded, and true is returned.
                        return result;
                    }

                    // Loops until the store is empty or one batch fails. With 120 records and
                    // MaxCount 50, this sends batches of 50, 50 and 20.
                    while (result && LogRecordManager.Instance.Records?.Count > 0)
                    {
                        if (await SendLogAsync())
                        {
                            isSendOnce = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }

                    // 1つでも送信できたら記録しているログを永続化しておく
                    if (isSendOnce)
                    {
                        // Passes false because this method already holds the semaphore; a second
                        // WaitAsync on the one-slot semaphore would never complete.
                        await StoreLogRecordAsync(false);
                    }

                    return result;
                });
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// 記録しているログをローカルに保存します。
        /// </summary>
        public async Task StoreLogRecordAsync(bool useSemaphore = true)
        {
            // Nothing is saved while there is no user ID.
            if (string.IsNullOrEmpty(KzemiApiClient.Api.KzemiApi.Auth.UserId))
            {
                return;
            }

            try
            {
                // Callers that already hold the semaphore pass false.
                if (useSemaphore)
                {
                    await semaphore.WaitAsync();
                }

                await DataManagerLoader.SaveParallel(LogRecordManager.Instance);
            }
            catch (Exception e)
            {
                AppCenterUtil.TrackError(e);
            }
            finally
            {
                if (useSemaphore)
                {
                    semaphore.Release();
                }
            }
        }

        /// <summary>
        /// ApiKzemiClientを使用してログを送信します。
        /// </summary>
        /// <param name="logs">送信するログ</param>
        /// <param name="retryCount">リトライ回数</param>
        /// <returns>true: ログ送信成功、false: ログ送信失敗</returns>
        private async Task<bool> RequestApiAsync(List<LogRecord> logs, int retryCount = 0)
        {
            try
            {
                // The base model's network check runs before each attempt, including the retry.
                CheckNetwork(true);

                return await KzemiApiClient.Api.KzemiApi.Log.RequestAsync(logs);
            }
            catch (AppException e)
            {
                // update_session が必要で、リトライ回数が0回の場合
                if (string.Equals(e.NextOperation, "update_session") && retryCount == 0)
                {
                    // Only on the first attempt: if refreshing the session succeeds, the same
                    // batch is sent once more with retryCount 1. A second update_session error or
                    // a failed refresh falls through to the rethrow.
                    if (await MemberAuthStateModel.Instance.UpdateAuthSessionAsync(false))
                    {
                        return await RequestApiAsync(logs, retryCount + 1);
                    }
                }

                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 自動ログ記録タイマーイベントがタイムアウトした場合に実行されます。
        /// </summary>
        /// <param name="args">タイマーイベントの情報</param>
        private async void Timer_Tick(object args)
        {
            // ログ記録機能が無効の場合は何もしない
            if (!IsAutoLoggingRunning || !IsLogEnabled)
            {
                // The flags are checked before the semaphore is touched, so disabled ticks return
                // at once.
                return;
            }

            // SendRemainingLogAsync checks the same conditions again after taking the semaphore,
            // since they can change while it waits.
            await SendRemainingLogAsync();
        }

        /// <summary>
        /// 利用履歴管理サーバにログを記録します。
        /// </summary>
        /// <param name="screenId">利用している機能（画面ID）</param>
        /// <param name="action">ユーザーが行った行動</param>
        /// <param name="object">何のアクションを実施したのか</param>
        /// <param name="subject">どの教科か</param>
        /// <param name="firstTrial">初回の挑戦かどうか</param>
        /// <param name="result">正誤判定の回答（「0」or「1」の値）</param>
        /// <param name="correctCount">正解数</param>
        /// <param name="questionCount">問題数</param>
        /// <param name="trialTime">挑戦にかかった時間</param>
        /// <param name="referer">遷移元情報</param>
        /// <param name="tags">タグ</param>
        public void Pool(string screenId, string action, string @object = null, string subject = null, bool? firstTrial = null, string result = null, int? correctCount = null, int? questionCount = null, int? trialTime = null, string referer = null, Dictionary<string, string> tags = null)
        {
            string tagsArg = null;
            if (tags != null)
            {
                // Joins tags into space-separated key=value pairs, and a null value becomes empty:
                // {unit_cd: U1, nigate: null} gives "unit_cd=U1 nigate=". The dictionary's
                // enumeration order decides the pair order.
                tagsArg = string.Join(' ', tags.Select(tag => tag.Key + '=' + (tag.Value ?? string.Empty)));
            }

            // ActionCategoryId joins "APP_ID", the screen ID, the action and the object; JK203,
            // BTDW and subunit give "APP_IDJK203BTDWsubunit". LearnSessionId is whatever the last
            // enable produced, and null before the first.
            var log = new LogRecord
            {
                UserKey = KzemiApiClient.Api.KzemiApi.Auth.UserId,
                Date = DateTimeUtil.NowToString("yyyy-MM-dd HH:mm:ss.fff"),
                Line = MemberAuthStateModel.Instance.Line,
                AppId = "APP_ID",
                LearnSessionId = LearnSessionId,
                ActionCategoryId = "APP_ID" + screenId + action + (@object ?? string.Empty),
                ScreenId = screenId,
                Action = action,
                AppVersion = Microsoft.Maui.ApplicationModel.AppInfo.Current.VersionString,
                DeviceVersion = Microsoft.Maui.Devices.DeviceInfo.Current.Model + "_" + Microsoft.Maui.Devices.DeviceInfo.Current.Platform.ToString() + Microsoft.Maui.Devices.DeviceInfo.Current.VersionString,
            };
            if (@object != null)
            {
                log.Object = @object;
            }

            if (subject != null)
            {
                log.Subject = subject;
            }

            // Only true is recorded; false and null both leave FirstTrial unset.
            if (firstTrial == true)
            {
                log.FirstTrial = "1";
            }

            if (result != null)
            {
                log.Result = result;
            }

            // Counts are stored as strings, so 7 becomes "7".
            if (correctCount != null && correctCount is int)
            {
                log.CorrectCount = ((int)correctCount).ToString();
            }

            if (questionCount != null && questionCount is int)
            {
                log.QuestionCount = ((int)questionCount).ToString();
            }

            if (trialTime != null && trialTime is int)
            {
                log.TrialTime = ((int)trialTime).ToString();
            }

            if (referer != null)
            {
                log.Referer = referer;
            }

            if (tagsArg != null)
            {
                log.Tags = tagsArg;
            }

            // Validation happens later inside the background task, so this call returns before the
            // record is checked or stored.
            Pool(log);
        }

        /// <summary>
        /// 利用履歴管理サーバにログを記録します。
        /// </summary>
        /// <param name="record">記録するログ</param>
        public void Pool(LogRecord record)
        {
            // Runs on a thread-pool task that blocks on the semaphore, so callers never wait. The
            // record is added only after any send, save or toggle in progress has released the
            // semaphore.
            Task.Run(() =>
            {
                try
                {
                    semaphore.Wait();

                    // Rejected records are dropped, not queued.
                    if (CanPoolLogRecord(record))
                    {
                        LogRecordManager.Instance.Pool(record);
                    }
                }
                finally
                {
                    semaphore.Release();
                }
            });
        }

        /// <summary>
        /// ログをプールできるかどうかをチェック
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private bool CanPoolLogRecord(LogRecord record)
        {
            // Records with no user key or no line are dropped without an error report; the later
            // checks do report.
            if (string.IsNullOrEmpty(record.UserKey))
            {
                return false;
            }

            if (string.IsNullOrEmpty(record.Line))
            {
                return false;
            }

            if (string.IsNullOrEmpty(record.ScreenId))
            {
                AppCenterUtil.TrackError(new Exception("ログの形式に不備があるため、ログ送信処理をスキップします。"), new Dictionary<string, string>
                {
                    { "description", "screenIdは必須項目です。" },
                    { "date", record.Date },
                    { "learn_session_id", record.LearnSessionId },
                    { "screenId", record.ScreenId },
                    { "action", record.Action },
                    { "object", record.Object ?? string.Empty },
                });

                return false;
            }

            if (string.IsNullOrEmpty(record.Action))
            {
                AppCenterUtil.TrackError(new Exception("ログの形式に不備があるため、ログ送信処理をスキップします。"), new Dictionary<string, string>
                {
                    { "description", "actionは必須項目です。" },
                    { "date", record.Date },
                    { "learn_session_id", record.LearnSessionId },
                    { "screenId", record.ScreenId },
                    { "action", record.Action },
                    { "object", record.Object ?? string.Empty },
                });

                return false;
            }

            // Empty tags pass. Otherwise tags must be one to ten pairs separated by single spaces.
            // Each key is 1–30 printable ASCII characters other than space and '=', and each value
            // is up to 100 characters with no '=' or space. So "unit_cd=U1 nigate=" passes, and a
            // value containing a space fails.
            if (!string.IsNullOrEmpty(record.Tags) && !paramsLogTagsPattern.IsMatch(record.Tags))
            {
                AppCenterUtil.TrackError(new Exception("ログの形式に不備があるため、ログ送信処理をスキップします。"), new Dictionary<string, string>
                {
                    { "description", "tagsの形式が不正です。" },
                    { "date", record.Date },
                    { "learn_session_id", record.LearnSessionId },
                    { "screenId", record.ScreenId },
                    { "action", record.Action },
                    { "object", record.Object ?? string.Empty },
                    { "tags", record.Tags ?? "(null)" },
                });

                return false;
            }

            return true;
        }
    }
}
