using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 個人のみデバイストークンDB登録のレスポンス結果
    /// </summary>
    public class GeneralRegistrationIdCreateResponseResult
    {
        /// <summary>
        /// 登録結果
        /// </summary>
        [JsonPropertyName("regRst")]
        public string RegRst { get; set; }
    }
}
