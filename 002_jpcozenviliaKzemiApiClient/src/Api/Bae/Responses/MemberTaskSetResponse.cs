using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員別タスク情報更新のレスポンスを保持するクラス
    /// </summary>
    public class MemberTaskSetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public MemberTaskSetResponseResult Result { get; set; }
    }
}
