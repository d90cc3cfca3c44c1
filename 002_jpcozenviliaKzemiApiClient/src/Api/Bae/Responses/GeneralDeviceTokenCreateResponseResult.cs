using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 汎用デバイストークンDB登録APIのレスポンス結果
    /// </summary>
    public class GeneralDeviceTokenCreateResponseResult
    {
        /// <summary>
        /// 登録結果
        /// </summary>
        [JsonPropertyName("regRst")]
        public string RegRst { get; set; }
    }
}
