using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// Kvs作成のレスポンス
    /// </summary>
    public class KvsSetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public KvsSetResponseResult Result { get; set; }
    }
}
