using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 個人のみデバイストークンDB削除APIのレスポンス結果
    /// </summary>
    public class GeneralRegistrationIdDeleteResponseResult
    {
        /// <summary>
        /// 削除結果
        /// </summary>
        [JsonPropertyName("delRst")]
        public string DelRst { get; set; }
    }
}
