using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 志望校大学情報(API応答用)
    /// </summary>
    public class ExamDiagChoiceUnivInfoForGet : ExamDiagChoiceUnivInfo
    {
        /// <summary>
        ///  志望校大学区分名
        /// </summary>
        [JsonPropertyName("choiceUniversityKubunName")]
        public string ChoiceUniversityKubunName { get; set; }

        /// <summary>
        /// 推薦受験有無名
        /// </summary>
        [JsonPropertyName("recommendExaminationPresenceOrAbsenceName")]
        public string RecommendExaminationPresenceOrAbsenceName { get; set; }

        /// <summary>
        /// 併願校出願有無名
        /// </summary>
        [JsonPropertyName("applyMultipleSchoolsUniversityPresenceOrAbsenceName")]
        public string ApplyMultipleSchoolsUniversityPresenceOrAbsenceName { get; set; }
    }
}
