using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// Kvs削除API
    /// </summary>
    public class KvsDeleteResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public KvsDeleteResponseResult Result { get; set; }
    }
}
