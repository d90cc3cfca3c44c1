using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// デバイストークンDB削除API
    /// </summary>
    public class GeneralDeviceTokenDeleteResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GeneralDeviceTokenDeleteResponseResult Result { get; set; }
    }
}
