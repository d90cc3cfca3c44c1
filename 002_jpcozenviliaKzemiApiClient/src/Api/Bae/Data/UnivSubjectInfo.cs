/*
 * Subject level of the university tree, under UnivDepartmentInfo: gakka code and name with its
 * exam schedule list, which in turn nests the method list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivSubjectInfo
    {
        /// <summary>
        /// 学科コード
        /// </summary>
        [JsonPropertyName("gakkaCode")]
        public string GakkaCode { get; set; }

        /// <summary>
        /// 学科名称
        /// </summary>
        [JsonPropertyName("gakkaName")]
        public string GakkaName { get; set; }

        /// <summary>
        /// 大学試験日程情報
        /// </summary>
        [JsonPropertyName("scheduleInformation")]
        public IList<UnivScheduleInfo> ScheduleInformation { get; set; }
    }
}
