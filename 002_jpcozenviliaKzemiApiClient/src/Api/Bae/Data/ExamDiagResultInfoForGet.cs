using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断結果情報(API応答用)
    /// </summary>
    public class ExamDiagResultInfoForGet : ExamDiagResultInfoBase
    {
        /// <summary>
        ///  科目詳細情報(集合)
        /// </summary>
        [JsonPropertyName("entranceExamSubjectDetailInformation")]
        public List<ExamDiagEntranceExamSubjectDetailInfoForGet> EntranceExamSubjectDetailInformation { get; set; }

        /// <summary>
        /// 模試の成績情報
        /// </summary>
        [JsonPropertyName("assessmentInformation")]
        public ExamDiagAssessInfoForGet AssessmentInformation { get; set; }

        /// <summary>
        /// 強弱情報(志望校科目)(集合)
        /// </summary>
        [JsonPropertyName("strongWeakInformation")]
        public List<ExamDiagStrongWeakInfoForGet> StrongWeakInformation { get; set; }
    }
}
