using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 確認テスト診断結果情報取得のレスポンスを保持するクラス
    /// </summary>
    public class ExaminationDiagnosisGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public ExaminationDiagnosisGetResponseResult Result { get; set; }
    }
}
