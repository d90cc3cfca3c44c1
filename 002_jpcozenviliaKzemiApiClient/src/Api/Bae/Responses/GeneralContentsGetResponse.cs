using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// KvsデータAPIのレスポンス
    /// </summary>
    public class GeneralContentsGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GeneralContentsResult Result { get; set; }
    }
}
