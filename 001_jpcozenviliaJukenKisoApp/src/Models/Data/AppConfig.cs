using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// アプリコンフィグクラス
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// 利用中のアプリのバージョン設定
        /// </summary>
        [JsonPropertyName("current_version")]
        public AppConfigVersion CurrentVersion{ get; set; }

        /// <summary>
        /// 審査用アプリのバージョン設定
        /// </summary>
        [JsonPropertyName("review_version")]
        public AppConfigVersion ReviewVersion { get; set; }

        /// <summary>
        /// AppStoreのURL
        /// </summary>
        [JsonPropertyName("appstore_url")]
        public string AppStoreUrl { get; set; }

        /// <summary>
        /// メンテナンス設定
        /// </summary>
        [JsonPropertyName("maintenance")]
        [System.Obsolete("Version.Maintenanceに移動済み")]
        public AppConfigMaintenance Maintenance { get; set; }

        /// <summary>
        /// ログ設定
        /// </summary>
        [JsonPropertyName("log")]
        public AppConfigLog Log { get; set; }
    }
}
