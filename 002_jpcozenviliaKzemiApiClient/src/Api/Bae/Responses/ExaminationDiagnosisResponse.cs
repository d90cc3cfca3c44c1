using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 確認テスト診断結果情報登録のレスポンスを保持するクラス
    /// </summary>
    public class ExaminationDiagnosisResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public ExaminationDiagnosisResponseResult Result { get; set; }
    }
}
