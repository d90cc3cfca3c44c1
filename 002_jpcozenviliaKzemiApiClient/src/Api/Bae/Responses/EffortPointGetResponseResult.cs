using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 学習量付与確認APIのレスポンス結果
    /// </summary>
    public class EffortPointGetResponseResult
    {
        /// <summary>
        /// 対象付与念押し増減数
        /// </summary>
        [JsonPropertyName("awardForEffortPointGetNumber")]
        public int AwardForEffortPointGetNumber { get; set; }
    }
}
