/*
 * JSON shape naming one chosen entry by five string codes. They follow the same levels as the
 * UnivInfo tree: university, department, subject, schedule and method.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivAnotherExamChoiceUnivInfo
    {
        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("universityCode")]
        public string UniversityCode { get; set; }

        /// <summary>
        /// 学部コード
        /// </summary>
        [JsonPropertyName("departmentCode")]
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 学科コード
        /// </summary>
        [JsonPropertyName("gakkatCode")]
        public string GakkatCode { get; set; }

        /// <summary>
        /// 試験日程区分
        /// </summary>
        [JsonPropertyName("scheduleKubun")]
        public string ScheduleKubun { get; set; }

        /// <summary>
        /// 試験方式区分
        /// </summary>
        [JsonPropertyName("methodKubun")]
        public string MethodKubun { get; set; }
    }
}
