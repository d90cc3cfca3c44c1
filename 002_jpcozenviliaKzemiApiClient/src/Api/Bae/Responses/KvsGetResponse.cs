using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// KvsGetのレスポンス
    /// </summary>
    public class KvsGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public KvsGetResponseResult Result { get; set; }
    }
}
