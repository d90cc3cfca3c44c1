using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// アプリコンフィグログクラス
    /// </summary>
    public class AppConfigLog
    {
        /// <summary>
        /// ログ収集機能の状態
        /// </summary>
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// ログ送信間隔
        /// </summary>
        [JsonPropertyName("interval")]
        public  int Interval { get; set; }

        /// <summary>
        /// 蓄積最大件数
        /// </summary>
        [JsonPropertyName("max_count")]
        public int MaxCount { get; set; }
    }
}
