using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 模試の成績情報(CD)
    /// </summary>
    public class GapDiagAssessInfo
    {
        /// <summary>
        /// 模試区分
        /// </summary>
        [JsonPropertyName("practiceExamsCategory")]
        public string PracticeExamsCategory { get; set; }

        /// <summary>
        /// 模試区分名
        /// </summary>
        [JsonPropertyName("practiceExamsCategoryName")]
        public string PracticeExamsCategoryName { get; set; }

        /// <summary>
        /// 総合GTZ
        /// </summary>
        [JsonPropertyName("generalGtz")]
        public string GeneralGtz { get; set; }

        /// <summary>
        /// 総合偏差値
        /// </summary>
        [JsonPropertyName("generalDeviation")]
        public string GeneralDeviation { get; set; }

        /// <summary>
        /// 模試実施年度
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionSchoolYear")]
        public string PracticeExamsExecutionSchoolYear { get; set; }

        /// <summary>
        /// 模試実施年度名
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionSchoolYearCodeName")]
        public string PracticeExamsExecutionSchoolYearCodeName { get; set; }

        /// <summary>
        /// 模試実施月
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionMm")]
        public string PracticeExamsExecutionMm { get; set; }

        /// <summary>
        /// 模試実施月名
        /// </summary>
        [JsonPropertyName("practiceExamsExecutionMmName")]
        public string PracticeExamsExecutionMmName { get; set; }

        /// <summary>
        /// 記述問題結果区分
        /// </summary>
        [JsonPropertyName("markDescriptionKubun")]
        public string MarkDescriptionKubun { get; set; }

        /// <summary>
        /// 記述問題結果区分名
        /// </summary>
        [JsonPropertyName("markDescriptionKubunName")]
        public string MarkDescriptionKubunName { get; set; }

        /// <summary>
        /// 科目別成績
        /// </summary>
        [JsonPropertyName("subjectAssessmentInformation")]
        public List<GapDiagSubjectAssessInfo> SubjectAssessmentInformation { get; set; }
    }
}
