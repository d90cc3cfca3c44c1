using System.Text.Json;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断情報(クラス共有用)
    /// </summary>
    public class ExamDiagInfoBase
    {
        /// <summary>
        /// 総合診断アドバイス
        /// </summary>
        [JsonPropertyName("diagnosisAdviceAll")]
        public string DiagnosisAdviceAll { get; set; }

        /// <summary>
        /// 志望校科目・詳細科目別診断コメント
        /// </summary>
        [JsonPropertyName("diagnosisAdviceChoiceUniversitySubjectDetailCmn")]
        public string DiagnosisAdviceChoiceUniversitySubjectDetailCmn { get; set; }

        /// <summary>
        /// 志望校入試科目・詳細科目別診断
        /// </summary>
        [JsonPropertyName("diagnosisAdviceChoiceUniversityEntranceExamSubjectDetail")]
        public string DiagnosisAdviceChoiceUniversityEntranceExamSubjectDetail { get; set; }

        /// <summary>
        /// 志望校優先科目対策
        /// </summary>
        [JsonPropertyName("diagnosisAdviceChoiceUniversityPrioritySubjectCountermeasure")]
        public string DiagnosisAdviceChoiceUniversityPrioritySubjectCountermeasure { get; set; }

        /// <summary>
        /// 入試科目ベース・模試成績ベース診断
        /// </summary>
        [JsonPropertyName("diagnosisAdviceEntranceExamSubjectPracticeExamsResult")]
        public string DiagnosisAdviceEntranceExamSubjectPracticeExamsResult { get; set; }
    }
}
