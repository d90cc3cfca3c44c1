/*
 * Second level of the university tree under UnivInfo: a department's code and name with its
 * subject list. Each subject carries schedules, and each schedule carries methods.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivDepartmentInfo
    {
        /// <summary>
        /// 学部コード
        /// </summary>
        [JsonPropertyName("departmentCode")]
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 学部名称
        /// </summary>
        [JsonPropertyName("departmentName")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// 大学学科情報
        /// </summary>
        [JsonPropertyName("universitySubjectInformation")]
        public IList<UnivSubjectInfo> UniversitySubjectInformation { get; set; }
    }
}
