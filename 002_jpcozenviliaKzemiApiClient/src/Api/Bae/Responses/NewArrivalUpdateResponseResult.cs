using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 新着情報更新APIのレスポンス結果
    /// </summary>
    public class NewArrivalUpdateResponseResult
    {
        /// <summary>
        /// 更新結果
        /// </summary>
        [JsonPropertyName("updateResult")]
        public string UpdateResult { get; set; }
    }
}
