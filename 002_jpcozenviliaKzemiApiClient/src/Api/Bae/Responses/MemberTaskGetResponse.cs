using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員別タスク情報取得のレスポンスを保持するクラス
    /// </summary>
    public class MemberTaskGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public MemberTaskGetResponseResult Result { get; set; }
    }
}
