using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// ニックネーム取得のレスポンスを保持するクラス
    /// </summary>
    public class NicknameGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public NicknameGetResponseResult Result { get; set; }
    }
}
