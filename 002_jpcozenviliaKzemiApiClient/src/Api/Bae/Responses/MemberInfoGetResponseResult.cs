using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員情報取得APIのレスポンス結果
    /// </summary>
    public class MemberInfoGetResponseResult
    {
        /// <summary>
        /// 会員情報
        /// </summary>
        [JsonPropertyName("memberInformation")]
        public MemberInfo MemberInformation { get; set; }
    }
}
