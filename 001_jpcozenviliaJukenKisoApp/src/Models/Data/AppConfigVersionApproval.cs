using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// アプリコンフィグバージョン 承認帳 クラス
    /// </summary>
    public class AppConfigVersionApproval
    {
        /// <summary>
        /// 承認帳URL
        /// </summary>
        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// 対象設置型回線範囲
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 対象学年
        /// </summary>
        [JsonPropertyName("grade")]
        public string Grade { get; set; }

        /// <summary>
        /// 先頭IP
        /// </summary>
        [JsonPropertyName("from")]
        public string From { get; set; }

        /// <summary>
        /// 最後IP
        /// </summary>
        [JsonPropertyName("to")]
        public string To { get; set; }
    }
}
