/*
 * Root of the university tree read from JSON: code, formal name and hiragana name, then
 * departments. Departments hold subjects, subjects hold schedules, and each schedule holds its
 * methods. Every list stays null when its key is missing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivInfo
    {
        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("universityCode")]
        public string UniversityCode { get; set; }

        /// <summary>
        /// 大学正式名称
        /// </summary>
        [JsonPropertyName("universityName")]
        public string UniversityName { get; set; }

        /// <summary>
        /// 大学ひらがな名称
        /// </summary>
        [JsonPropertyName("universityHiraganaName")]
        public string UniversityHiraganaName { get; set; }

        /// <summary>
        /// 大学学部情報
        /// </summary>
        [JsonPropertyName("universityDepartmentInformation")]
        public IList<UnivDepartmentInfo> UniversityDepartmentInformation { get; set; }

    }
}
