using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// スチューデントキャスト設定クラス
    /// </summary>
    public class AppConfigStudyCast
    {
        /// <summary>
        /// DeepLink URL
        /// </summary>
        [JsonPropertyName("deep_link")]
        public string DeepLink { get; set; }

        /// <summary>
        /// API接続先
        /// </summary>
        [JsonPropertyName("api_url")]
        public string ApiUrl { get; set; }

        /// <summary>
        /// API接続キー
        /// </summary>
        [JsonPropertyName("api_key")]
        public string ApiKey { get; set; }

        /// <summary>
        /// ヘルプページURL
        /// </summary>
        [JsonPropertyName("help_url")]
        public string HelpUrl { get; set; }
    }
}
