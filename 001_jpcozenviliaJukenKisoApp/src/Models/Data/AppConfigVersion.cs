/*
 * Describes one version's configuration as read from JSON: endpoint and page URLs plus nested
 * objects for the Web API, the approval list, StudyCast settings and maintenance. Each property is
 * bound to a snake_case key through JsonPropertyName, and System.Text.Json fills it during
 * deserialization. A key missing from the JSON leaves its property null. AppConfig holds two of
 * these objects, CurrentVersion and ReviewVersion, so every field here can differ between the
 * in-use version and the review version. BaeUrl and ApiUrl are marked Obsolete; API settings are
 * carried in the Api object instead.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// アプリコンフィグバージョンクラス
    /// </summary>
    public class AppConfigVersion
    {
        /// <summary>
        /// バージョン
        /// </summary>
        [JsonPropertyName("version")]
        public string Version { get; set; }

        /// <summary>
        /// KzemiApi.AuthのURL
        /// </summary>
        [JsonPropertyName("auth_url")]
        public string AuthUrl { get; set; }

        /// <summary>
        /// KzemiApi.BaeのURL
        /// </summary>
        [JsonPropertyName("bae_url")]
        [System.Obsolete("BAEを使用しないことが確定したら削除")]
        public string BaeUrl { get; set; }

        /// <summary>
        /// 訪問予定入力WEBのURL
        /// </summary>
        [JsonPropertyName("kzemi_switch_url")]
        public string KzemiSwitchUrl { get; set; }

        /// <summary>
        /// KzemiApi.CdnのURL
        /// </summary>
        [JsonPropertyName("cdn_url")]
        public string CdnUrl { get; set; }

        /// <summary>
        /// KzemiApi.ログ取得WEBのURL
        /// </summary>
        [JsonPropertyName("log_url")]
        public string LogUrl { get; set; }

        /// <summary>
        /// API接続先
        /// </summary>
        [JsonPropertyName("api_url")]
        [System.Obsolete("UnivVersionはやはりAppConfig.Api.UnivVersionで持つ")]
        public string ApiUrl { get; set; }

        /// <summary>
        /// Web API
        /// </summary>
        [JsonPropertyName("api")]
        public AppConfigVersionWebApi Api { get; set; }

        /// <summary>
        /// 承認帳URL
        /// </summary>
        [JsonPropertyName("approval")]
        public List<AppConfigVersionApproval> Approval { get; set; }

        /// <summary>
        /// ログインヘルプURL
        /// </summary>
        [JsonPropertyName("login_help_url")]
        public string LoginHelpUrl { get; set; }

        /// <summary>
        /// 電気通信サービスについてURL
        /// </summary>
        [JsonPropertyName("electric_law_url")]
        public string ElectricLawUrl { get; set; }

        /// <summary>
        /// よくある質問URL
        /// </summary>
        [JsonPropertyName("faq_url")]
        public string FaqUrl { get; set; }
        
        /// <summary>
        /// KzemiApi.Creditデータが存在するWebサイトURL
        /// </summary>
        [JsonPropertyName("credit_url")]
        public string CreditUrl { get; set; }

        /// <summary>
        /// KzemiApi.フィードバックデータが存在するWebサイトURL
        /// </summary>
        [JsonPropertyName("feedback_url")]
        public string FeedbackUrl { get; set; }
        
        /// <summary>
        /// スチューデントキャスト設定
        /// </summary>
        [JsonPropertyName("study_cast")]
        public AppConfigStudyCast StudyCast { get; set; }
 
        /// <summary>
        /// Maps the "maintenance" key. AppConfig.Maintenance is marked obsolete with a pointer to
        /// this property, so the maintenance status, period and message are read per version from
        /// here. The AppConfigMaintenance fields are all strings and are never parsed in this
        /// class.
        /// </summary>
        [JsonPropertyName("maintenance")]
        public AppConfigMaintenance Maintenance { get; set; }
    }
}
