using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// 利用規約設定.
    /// </summary>
    public class TermsOfUseConfig
    {
        /// <summary>
        /// 利用規約データ.
        /// </summary>
        [JsonPropertyName("term_of_use")]
        public TermsOfUseConfigDetail TermsOfUse { get; set; }
    }
}
