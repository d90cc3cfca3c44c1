using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// 利用規約データ.
    /// </summary>
    public class TermsOfUseConfigDetail
    {
        /// <summary>
        /// バージョン（同意済みバージョンと比較）.
        /// </summary>
        [JsonPropertyName("version")]
        public string Version { get; set; }

        /// <summary>
        /// 利用規約ページのURL.
        /// </summary>
        [JsonPropertyName("path")]
        public string Path { get; set; }
    }
}
