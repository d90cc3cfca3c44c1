/*
 * Exam schedule level of the university tree: schedule kind and name with the methods offered. The
 * C# property is named methodInformation in lower case and binds to that same JSON key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivScheduleInfo
    {
        /// <summary>
        /// 試験日程区分
        /// </summary>
        [JsonPropertyName("scheduleKubun")]
        public string ScheduleKubun { get; set; }

        /// <summary>
        /// 試験日程名称
        /// </summary>
        [JsonPropertyName("scheduleName")]
        public string ScheduleName { get; set; }

        /// <summary>
        /// 大学試験方式情報
        /// </summary>
        [JsonPropertyName("methodInformation")]
        public IList<UnivMethodInfo> methodInformation { get; set; }
    }
}
