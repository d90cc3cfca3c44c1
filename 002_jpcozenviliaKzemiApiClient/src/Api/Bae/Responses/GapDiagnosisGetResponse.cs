using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 考えて分かるギャップ診断結果情報取得のレスポンスを保持するクラス
    /// </summary>
    public class GapDiagnosisGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GapDiagnosisGetResponseResult Result { get; set; }
    }
}
