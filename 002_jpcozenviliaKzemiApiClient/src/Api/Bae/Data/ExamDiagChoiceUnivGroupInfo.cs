using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 志望校大学群情報(CD)
    /// </summary>
    public class ExamDiagChoiceUnivGroupInfo
    {
        /// <summary>
        /// 都道府県エリア
        /// </summary>
        [JsonPropertyName("prefectureArea")]
        public string PrefectureArea { get; set; }

        /// <summary>
        ///  志望校大学群区分
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupKubun")]
        public string ChoiceUniversityGroupKubun { get; set; }

        /// <summary>
        /// 大学難易度
        /// </summary>
        [JsonPropertyName("universityDifficultLevel")]
        public string UniversityDifficultLevel { get; set; }

        /// <summary>
        /// 志望コース
        /// </summary>
        [JsonPropertyName("hopeCourse")]
        public string HopeCourse { get; set; }
    }
}
