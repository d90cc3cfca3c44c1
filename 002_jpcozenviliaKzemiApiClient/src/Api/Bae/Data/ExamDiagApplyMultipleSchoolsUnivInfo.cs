using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 併願校大学情報(CD)
    /// </summary>
    public class ExamDiagApplyMultipleSchoolsUnivInfo
    {
        /// <summary>
        ///  併願校大学区分
        /// </summary>
        [JsonPropertyName("choiceUniversityKubun")]
        public string ChoiceUniversityKubun { get; set; }

        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("universityCode")]
        public string UniversityCode { get; set; }

        /// <summary>
        /// 大学名
        /// </summary>
        [JsonPropertyName("universityName")]
        public string UniversityName { get; set; }

        /// <summary>
        /// 学部コード
        /// </summary>
        [JsonPropertyName("departmentCode")]
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 学部名
        /// </summary>
        [JsonPropertyName("departmentName")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// 学科コード
        /// </summary>
        [JsonPropertyName("gakkaCode")]
        public string GakkaCode { get; set; }

        /// <summary>
        /// 学科名
        /// </summary>
        [JsonPropertyName("gakkaName")]
        public string GakkaName { get; set; }

        /// <summary>
        /// 日程区分
        /// </summary>
        [JsonPropertyName("scheduleKubun")]
        public string ScheduleKubun { get; set; }

        /// <summary>
        /// 日程名
        /// </summary>
        [JsonPropertyName("scheduleName")]
        public string ScheduleName { get; set; }

        /// <summary>
        /// 方式区分
        /// </summary>
        [JsonPropertyName("methodKubun")]
        public string MethodKubun { get; set; }

        /// <summary>
        /// 方式名
        /// </summary>
        [JsonPropertyName("methodName")]
        public string MethodName { get; set; }
    }
}
