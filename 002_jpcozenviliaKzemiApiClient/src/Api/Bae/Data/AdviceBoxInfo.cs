using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// アドバイスボックス情報クラス
    /// </summary>
    public class AdviceBoxInfo
    {
        /// <summary>
        /// KVSキー1
        /// </summary>
        [JsonPropertyName("adviceBoxKvsKey1")]
        public string Key1 { get; set; }

        /// <summary>
        /// KVSキー2
        /// </summary>
        [JsonPropertyName("adviceBoxKvsKey2")]
        public string Key2 { get; set; }

        /// <summary>
        /// KVSキー3
        /// </summary>
        [JsonPropertyName("adviceBoxKvsKey3")]
        public string Key3 { get; set; }

        /// <summary>
        /// アドバイスボックス（全総合共通）
        /// </summary>
        [JsonPropertyName("adviceBox")]
        public string AdviceBox { get; set; }
    }
}
