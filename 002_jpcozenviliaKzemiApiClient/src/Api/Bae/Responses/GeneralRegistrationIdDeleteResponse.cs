using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 個人のみデバイストークンDB削除API
    /// </summary>
    public class GeneralRegistrationIdDeleteResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GeneralRegistrationIdDeleteResponseResult Result { get; set; }
    }
}
