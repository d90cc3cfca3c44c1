using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員別タスク情報取得APIのレスポンス結果
    /// </summary>
    public class MemberTaskGetResponseResult
    {
        /// <summary>
        /// 会員別タスク情報
        /// </summary>
        [JsonPropertyName("memberTaskInfo")]
        public IList<MemberTask> MemberTaskInfo { get; set; }
    }
}
