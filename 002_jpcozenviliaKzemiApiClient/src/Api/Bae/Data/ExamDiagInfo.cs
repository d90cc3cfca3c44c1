using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断情報(CD)
    /// </summary>
    public class ExamDiagInfo : ExamDiagInfoBase
    {
        /// <summary>
        /// 志望校大学名
        /// </summary>
        [JsonPropertyName("choiceUniversityName")]
        public string ChoiceUniversityName { get; set; }

        /// <summary>
        /// 併願校大学名
        /// </summary>
        [JsonPropertyName("applyMultipleSchoolsUniversityName")]
        public string ApplyMultipleSchoolsUniversityName { get; set; }
    }
}
