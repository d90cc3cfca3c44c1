using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 模試の成績情報(CD)
    /// </summary>
    public class ExamDiagAssessInfo
    {
        /// <summary>
        /// 模試区分
        /// </summary>
        [JsonPropertyName("practiceExamsCategory")]
        public string PracticeExamsCategory { get; set; }

        /// <summary>
        /// 模試総合判定
        /// </summary>
        [JsonPropertyName("practiceExamsSynthesisJudge")]
        public string PracticeExamsSynthesisJudge { get; set; }

        /// <summary>
        /// 模試実施年度
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionSchoolYear")]
        public string PracticeExamsExecutionSchoolYearCode { get; set; }

        /// <summary>
        /// 模試実施月
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionMm")]
        public string PracticeExamsExecutionMm { get; set; }

        /// <summary>
        /// 記述問題結果区分
        /// </summary>
        [JsonPropertyName("markDescriptionKubun")]
        public string MarkDescriptionKubun { get; set; }

        /// <summary>
        /// 科目別成績
        /// </summary>
        [JsonPropertyName("subjectAssessmentInformation")]
        public List<ExamDiagSubjectAssessInfo> SubjectAssessmentInformation { get; set; }
    }
}
