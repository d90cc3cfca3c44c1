using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員別タスク情報削除API
    /// </summary>
    public class MemberTaskDeleteResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public MemberTaskDeleteResponseResult Result { get; set; }
    }
}
