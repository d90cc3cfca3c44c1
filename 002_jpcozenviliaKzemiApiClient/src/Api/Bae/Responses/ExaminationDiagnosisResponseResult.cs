using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 確認テスト診断結果情報登録APIのレスポンス結果
    /// </summary>
    public class ExaminationDiagnosisResponseResult
    {
        /// <summary>
        /// 診断結果情報
        /// </summary>
        [JsonPropertyName("diagnosisResultInformation")]
        public ExamDiagResultInfo DiagnosisResultInformation { get; set; }
    }
}
