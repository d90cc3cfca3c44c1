using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// KVSデータAPIのレスポンス結果
    /// </summary>
    public class GeneralContentsResult
    {
        /// <summary>
        /// 一時保管内容
        /// </summary>
        [JsonPropertyName("values")]
        public List<ValuesParam> Values { get; set; }
    }

    /// <summary>
    /// 一時保管内容
    /// </summary>
    public class ValuesParam
    {
        /// <summary>
        /// Key1
        /// </summary>
        [JsonPropertyName("key1")]
        public string Key1 { get; set; }

        /// <summary>
        /// Key2
        /// </summary>
        [JsonPropertyName("key2")]
        public string Key2 { get; set; }

        /// <summary>
        /// Key3
        /// </summary>
        [JsonPropertyName("key3")]
        public string Key3 { get; set; }

        /// <summary>
        /// Value1
        /// </summary>
        [JsonPropertyName("value1")]
        public string Value1 { get; set; }

        /// <summary>
        /// Value2
        /// </summary>
        [JsonPropertyName("value2")]
        public string Value2 { get; set; }

        /// <summary>
        /// Value3
        /// </summary>
        [JsonPropertyName("value3")]
        public string Value3 { get; set; }

        /// <summary>
        /// Value4
        /// </summary>
        [JsonPropertyName("value4")]
        public string Value4 { get; set; }

        /// <summary>
        /// Value5
        /// </summary>
        [JsonPropertyName("value5")]
        public string Value5 { get; set; }
    }
}
