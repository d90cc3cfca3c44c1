using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// アプリコンフィグバージョン Web API クラス
    /// </summary>
    public class AppConfigVersionWebApi
    {
        /// <summary>
        /// URL
        /// </summary>
        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// 大学バージョン
        /// </summary>
        [JsonPropertyName("univ_version")]
        public string UnivVersion { get; set; }
    }
}
