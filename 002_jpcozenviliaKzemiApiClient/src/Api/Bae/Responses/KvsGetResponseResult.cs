using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// Kvs取得のレスポンス結果
    /// </summary>
    public class KvsGetResponseResult
    {
        /// <summary>
        /// KVSの値
        /// </summary>
        [JsonPropertyName("kvsValue")]
        public string KvsValue { get; set; }

        /// <summary>
        /// 業務日付
        /// </summary>
        [JsonPropertyName("bizDate")]
        public string BizDate { get; set; }
    }
}
