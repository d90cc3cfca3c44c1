using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 志望校大学群情報(API応答用)
    /// </summary>
    public class ExamDiagChoiceUnivGroupInfoForGet : ExamDiagChoiceUnivGroupInfo
    {

        /// <summary>
        /// 都道府県エリア名
        /// </summary>
        [JsonPropertyName("prefectureAreaName")]
        public string PrefectureAreaName { get; set; }

        /// <summary>
        ///  志望校大学群名
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupKubunName")]
        public string ChoiceUniversityGroupKubunName { get; set; }

        /// <summary>
        /// 大学難易度名
        /// </summary>
        [JsonPropertyName("universityDifficultLevelName")]
        public string UniversityDifficultLevelName { get; set; }

        /// <summary>
        /// 志望コース名
        /// </summary>
        [JsonPropertyName("hopeCourseName")]
        public string HopeCourseName { get; set; }
    }
}
