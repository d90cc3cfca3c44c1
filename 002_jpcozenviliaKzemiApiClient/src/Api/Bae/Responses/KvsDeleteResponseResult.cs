/*
 * Result body of a KVS delete call, carrying the deleted record count as an int.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    public class KvsDeleteResponseResult
    {
        /// <summary>
        /// 削除件数
        /// </summary>
        [JsonPropertyName("delCount")]
        public int DelCount { get; set; }
    }
}
