using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// アプリコンフィグメンテナンスクラス
    /// </summary>
    public class AppConfigMaintenance
    {
        /// <summary>
        /// メンテナンス状態
        /// </summary>
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// メンテナンス開始時刻
        /// </summary>
        [JsonPropertyName("from")]
        public string From { get; set; }

        /// <summary>
        /// メンテナンス終了時刻
        /// </summary>
        [JsonPropertyName("to")]
        public string To { get; set; }

        /// <summary>
        /// メンテナンスメッセージ
        /// </summary>
        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
