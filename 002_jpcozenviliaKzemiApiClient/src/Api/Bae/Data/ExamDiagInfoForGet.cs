using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断情報(API応答用)
    /// </summary>
    public class ExamDiagInfoForGet : ExamDiagInfoBase
    {
        /// <summary>
        /// 表示志望校大学名
        /// </summary>
        [JsonPropertyName("displayChoiceUniversityName")]
        public string DisplayChoiceUniversityName { get; set; }

        /// <summary>
        ///  表示併願校大学名
        /// </summary>
        [JsonPropertyName("displayApplyMultipleSchoolsUniversityName")]
        public string DisplayApplyMultipleSchoolsUniversityName { get; set; }

        /// <summary>
        ///  コース区分別診断情報
        /// </summary>
        [JsonPropertyName("courseDiagnosisInformation")]
        public List<ExamDiagCourseDiagInfo> CourseDiagnosisInformation { get; set; }

        /// <summary>
        ///  推薦カード情報(CD)
        /// </summary>
        [JsonPropertyName("recommendKarteInformation")]
        public List<ExamDiagRecommendKarteInfo> RecommendKarteInformation { get; set; }
    }
}
