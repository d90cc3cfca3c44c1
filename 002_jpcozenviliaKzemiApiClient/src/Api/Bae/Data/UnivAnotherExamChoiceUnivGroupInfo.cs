/*
 * JSON shape for a choice university group: university kind, difficulty level and hoped-for
 * course. Each is kept as the raw string its key carries.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivAnotherExamChoiceUnivGroupInfo
    {
        /// <summary>
        /// 志望大学区分
        /// </summary>
        [JsonPropertyName("universityKubun")]
        public string UniversityKubun { get; set; }

        /// <summary>
        /// 大学レベル区分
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
