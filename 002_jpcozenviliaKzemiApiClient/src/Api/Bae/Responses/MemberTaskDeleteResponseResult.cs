using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員別タスク情報削除APIのレスポンス結果
    /// </summary>
    public class MemberTaskDeleteResponseResult
    {
        /// <summary>
        /// 削除結果
        /// </summary>
        [JsonPropertyName("deleteResult")]
        public string DeleteResult { get; set; }
    }
}
