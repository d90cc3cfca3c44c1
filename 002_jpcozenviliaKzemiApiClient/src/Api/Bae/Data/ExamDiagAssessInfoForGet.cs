using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 模試の成績情報(API応答用)
    /// </summary>
    public class ExamDiagAssessInfoForGet : ExamDiagAssessInfo
    {
        /// <summary>
        /// 模試区分名
        /// </summary>
        [JsonPropertyName("practiceExamsCategoryName")]
        public string PracticeExamsCategoryName { get; set; }

        /// <summary>
        /// 模試総合判定名
        /// </summary>
        [JsonPropertyName("practiceExamsSynthesisJudgeName")]
        public string PracticeExamsSynthesisJudgeName { get; set; }

        /// <summary>
        /// 模試実施年度
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionSchoolYearCode")]
        public string PracticeExamsExecutionSchoolYearCode { get; set; }

        /// <summary>
        /// 模試実施年度名
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionSchoolYearCodeName")]
        public string PracticeExamsExecutionSchoolYearCodeName { get; set; }

        /// <summary>
        /// 模試実施月名
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionMmName")]
        public string PracticeExamsExecutionMmName { get; set; }

        /// <summary>
        /// 記述問題結果区分名
        /// </summary>
        [JsonPropertyName("markDescriptionKubunName")]
        public string MarkDescriptionKubunName { get; set; }

        /// <summary>
        /// 科目別成績
        /// </summary>
        [JsonPropertyName("subjectAssessmentInformation")]
        public List<ExamDiagSubjectAssessInfoForGet> SubjectAssessmentInformation { get; set; }
    }
}
