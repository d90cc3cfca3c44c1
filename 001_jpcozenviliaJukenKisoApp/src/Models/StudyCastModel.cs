/*
 * Holds the StudyCast link state in one lazily created instance whose only state is the user key;
 * a non-empty key means the link is active. SetUserKeyAsync and DeleteUserKeyAsync first update
 * the key on the server through KzemiApi.Aws, then change it here and set the analytics property
 * to match. Sync and study-time requests pass the current key to KzemiApi.StudyCast. TimeAddAsync
 * reports every failure through a TimeAddResult instead of throwing, and drops the link when the
 * server returns one specific error code.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Exceptions;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// StudyCast関連のデータを管理するModel
    /// </summary>
    public class StudyCastModel : BaseModel
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        private static StudyCastModel singletonInstance;

        /// <summary>
        /// Created on first read and shared, so the key set here is the one MemberAuthStateModel
        /// resets through Clear at logout.
        /// </summary>
        public static StudyCastModel Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new StudyCastModel();
                }
                return singletonInstance;
            }
        }

        /// <summary>
        /// StudyCastユーザーキー
        /// </summary>
        public string UserKey { get; set; } = string.Empty;

        /// <summary>
        /// シングルトンパターンのためコンストラクタを隠蔽する
        /// </summary>
        private StudyCastModel()
        {
        }

        /// <summary>
        /// StudyCastと連携中かどうか
        /// </summary>
        public bool IsConnecting
        {
            get
            {
                // A null or empty key means not linked. DeleteUserKeyAsync and Clear both set it
                // to empty.
                return !string.IsNullOrEmpty(UserKey);
            }
        }

        /// <summary>
        /// StudyCast同期リクエストを送信
        /// </summary>
        /// <returns></returns>
        public async Task SynchronizeAsync()
        {
            // Sends the key as it is, even when empty. Errors are not caught here and reach the
            // caller.
            await KzemiApi.StudyCast.RequestSynchronizeAsync(UserKey);
        }

        /// <summary>
        /// StudyCastに学習時間を連携するAPIを送信
        /// </summary>
        /// <param name="subject">科目</param>
        /// <param name="seconds">秒</param>
        /// <returns>解析後の結果</returns>
        public async Task<TimeAddResult> TimeAddAsync(string subject, int seconds)
        {
            try
            {
                // The key is sent along with the subject and the number of seconds. A normal
                // return is reported as Success with a fixed message.
                await KzemiApi.StudyCast.RequestTimeAddAsync(subject, seconds, UserKey);
                return new TimeAddResult(
                    TimeAddResultStatus.Success, "StudyCastに学習時間が連携されました。");
            }
            catch (AppException e)
            {
                var status = TimeAddResultStatus.Failure;
                AppCenterUtil.TrackError(e);
                // Only this error code removes the key, both on the server and locally, and yields
                // Disconnected. Every other AppException yields Failure. Either way the result
                // carries the exception's own message.
                if (e.ErrorCode.Equals("CE08-0002-5002"))
                {
                    await DeleteUserKeyAsync();
                    status = TimeAddResultStatus.Disconnected;
                }
                return new TimeAddResult(status, e.Message);
            }
            catch (Exception e)
            {
                // Other exceptions are wrapped in an AppException with their own error code for
                // tracking, and the caller gets Failure with a fixed message instead.
                AppCenterUtil.TrackError(
                    new AppException(e, AppExceptionType.Exception, "CE08-0002-2100"));
                return new TimeAddResult(
                    TimeAddResultStatus.Failure, "StudyCastへの学習時間連携に失敗しました。");
            }
        }

        /// <summary>
        /// ユーザーキーをサーバの設定
        /// </summary>
        /// <param name="userKey">ユーザーキー</param>
        public async Task SetUserKeyAsync(string userKey)
        {
            // サーバへ更新
            await KzemiApi.Aws.SetStudyCastKeyAsync(new()
            {
                MemberId = KzemiApi.Aws.EncryptedMemberId,
                UserKey = userKey
            });
            // キー情報更新
            UserKey = userKey;
            // StudyCast連携の情報をGoogleAnalyticsに送信
            GoogleAnalyticsUtil.SetStudyCastConnectProperty(true);
        }

        /// <summary>
        /// ユーザーキーを削除
        /// </summary>
        public async Task DeleteUserKeyAsync()
        {
            // サーバへ更新
            await KzemiApi.Aws.DeleteStudyCastKeyAsync(new()
            {
                MemberId = KzemiApi.Aws.EncryptedMemberId
            });
            // キー情報更新
            UserKey = string.Empty;
            // StudyCast連携の情報をGoogleAnalyticsに送信
            GoogleAnalyticsUtil.SetStudyCastConnectProperty(false);
        }

        /// <summary>
        /// 全ての値をクリア
        /// </summary>
        public void Clear()
        {
            // Resets the key only locally. Unlike DeleteUserKeyAsync, it makes no server call and
            // does not touch the analytics property.
            UserKey = string.Empty;
        }

        /// <summary>
        /// TimeAddの結果ステータスの区分値
        /// </summary>
        public enum TimeAddResultStatus
        {
            /// <summary>
            /// 成功
            /// </summary>
            Success,

            /// <summary>
            /// 不明なエラー
            /// </summary>
            Failure,

            /// <summary>
            /// 認可切れ(invalid_access_token)
            /// </summary>
            Disconnected,
        }

        /// <summary>
        /// TimeAddの結果
        /// </summary>
        public class TimeAddResult
        {
            /// <summary>
            /// 結果ステータス
            /// </summary>
            public TimeAddResultStatus Status { get; private set; }

            /// <summary>
            /// エラー等のメッセージ
            /// </summary>
            public string Message { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public TimeAddResult(TimeAddResultStatus status, string message)
            {
                Status = status;
                Message = message;
            }
        }
    }
}
