using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断結果情報(クラス共有用)
    /// </summary>
    public class ExamDiagResultInfoBase
    {
        /// <summary>
        /// 診断結果履歴番号
        /// </summary>
        [JsonPropertyName("diagnosisResultHistoryNumber")]
        public int DiagnosisResultHistoryNumber { get; set; }

        /// <summary>
        /// 診断日時
        /// </summary>
        [JsonPropertyName("diagnosisDayTime")]
        public string DiagnosisDayTime { get; set; }

        /// <summary>
        /// 志望校大学情報（集合）
        /// </summary>
        [JsonPropertyName("choiceUniversityInformation")]
        public ExamDiagChoiceUnivInfoForGet ChoiceUniversityInformation { get; set; }

        /// <summary>
        /// 志望校大学群情報
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupInformation")]
        public ExamDiagChoiceUnivGroupInfoForGet ChoiceUniversityGroupInformation { get; set; }

        /// <summary>
        /// 併願校大学情報（集合）
        /// </summary>
        [JsonPropertyName("applyMultipleSchoolsUniversityInformation")]
        public ExamDiagApplyMultipleSchoolsUnivInfoForGet ApplyMultipleSchoolsUniversityInformation { get; set; }

        /// <summary>
        /// 診断情報
        /// </summary>
        [JsonPropertyName("diagnosisInformation")]
        public ExamDiagInfoForGet DiagnosisInformation { get; set; }
    }
}
