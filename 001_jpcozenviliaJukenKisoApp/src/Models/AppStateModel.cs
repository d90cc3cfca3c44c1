using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Definitions;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Microsoft.Maui.ApplicationModel;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// アプリの状態（アプリ設定・業務日）を管理するModel
    /// </summary>
    public class AppStateModel : BaseModel
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static AppStateModel singletonInstance;

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static AppStateModel Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new AppStateModel();
                }

                return singletonInstance;
            }
        }

        //===========================================================
        // アプリ設定に含まれない接続設定
        //===========================================================

        /// <summary>
        /// 認証APIのアプリID
        /// </summary>
        private const string AUTH_APP_ID = "<auth-app-id>";

        /// <summary>
        /// ログAPIの呼出元ID
        /// </summary>
        private const string LOG_CALLER_ID = "<log-caller-id>";

        /// <summary>
        /// 受験生応援APIの会員ID暗号化キー（UTF-8で32バイト）
        /// </summary>
        private const string AWS_AES_ENCRYPTION_KEY = "<aws-api-aes-encryption-key-32b>";

        /// <summary>
        /// 受験生応援APIの会員ID暗号化ベクター（UTF-8で16バイト）
        /// </summary>
        private const string AWS_AES_ENCRYPTION_IV = "<aws-api-aes-iv>";

        /// <summary>
        /// サーバ日時と端末日時の差（未取得の場合はnull）
        /// </summary>
        private TimeSpan? bizDateOffset;

        /// <summary>
        /// 業務日（サーバ日時）。未取得の間は端末の日時
        /// </summary>
        public DateTime BizDate => DateTime.Now + (bizDateOffset ?? TimeSpan.Zero);

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private AppStateModel()
        {
        }

        /// <summary>
        /// 業務日を更新します。
        /// </summary>
        /// <param name="force">取得済みでもサーバ日時を取り直すかどうか</param>
        public async Task UpdateBizDateAsync(bool force)
        {
            // The server time is fetched once and then kept as an offset, so BizDate keeps running
            // with the device clock until a forced refresh.
            if (!force && bizDateOffset != null)
            {
                return;
            }

            var serverTime = await KzemiApi.Aws.GetTimeAsync();
            // An unparsable answer comes back as MinValue; the previous offset is kept then.
            if (serverTime != DateTime.MinValue)
            {
                bizDateOffset = serverTime - DateTime.Now;
            }
        }

        /// <summary>
        /// アプリ設定を読み込み、接続先を反映します。
        /// </summary>
        /// <param name="enqRecord">記録済みの操作ログの送信を予約するかどうか（ログ送信中の呼び出しはfalse）</param>
        /// <exception cref="AppException">アプリの更新が必要な場合（update_app）、メンテナンス中の場合（reboot）</exception>
        public async Task UpdateAppConfigAsync(bool enqRecord = true)
        {
            await DataManagerLoader.LoadParallel(AppConfigManager.Instance);

            // No version entry for this build means only an update from the store can help.
            if (!AppConfigManager.Instance.IsAppVersionAvailable)
            {
                throw new AppException(
                    AppDialogMessage.TITLE_APP_UPDATE,
                    string.Format(AppDialogMessage.MESSAGE_APP_UPDATE_FORMAT, AppInfo.Current.Name),
                    AppDialogMessage.BUTTON_UPDATE,
                    AppExceptionType.ShowDialog,
                    null,
                    NextOperationType.UpdateApp);
            }

            var version = AppConfigManager.Instance.TargetVersion;
            ApplyApiPreferences(version);

            // The maintenance window is judged by the server's date, not the device clock.
            await UpdateBizDateAsync(false);
            if (version.IsInMaintenance(BizDate))
            {
                throw new AppException(
                    AppDialogMessage.TITLE_MAINTENANCE,
                    version.Maintenance.Message,
                    "閉じる",
                    AppExceptionType.ShowDialog,
                    null,
                    NextOperationType.Reboot);
            }

            // Not awaited: the send waits for the log lock in the background, so the caller's
            // own work is not held up by it.
            if (enqRecord)
            {
                _ = LogModel.Instance.SendRemainingLogAsync();
            }
        }

        /// <summary>
        /// アプリ設定の接続先を各APIに反映します。
        /// </summary>
        /// <param name="version">このアプリのバージョンの設定</param>
        private static void ApplyApiPreferences(AppConfigVersion version)
        {
            KzemiApi.Auth.Preference.BaseUrl = version.AuthUrl;
            KzemiApi.Auth.Preference.AppId = AUTH_APP_ID;
            KzemiApi.Cdn.Preference.BaseUrl = version.CdnUrl;
            KzemiApi.Aws.Preference.BaseUrl = version.Api?.Url;
            KzemiApi.Aws.Preference.AesEncryptionKey = AWS_AES_ENCRYPTION_KEY;
            KzemiApi.Aws.Preference.AesEncryptionInitializeVector = AWS_AES_ENCRYPTION_IV;
            KzemiApi.Log.Preference.BaseUrl = version.LogUrl;
            KzemiApi.Log.Preference.CallerId = LOG_CALLER_ID;
            KzemiApi.StudyCast.Preference.EndPointUrl = version.StudyCast?.ApiUrl;
            KzemiApi.StudyCast.Preference.ApiKey = version.StudyCast?.ApiKey;
        }

        /// <summary>
        /// 全ての値をクリア
        /// </summary>
        public void Clear()
        {
            bizDateOffset = null;
        }
    }
}
