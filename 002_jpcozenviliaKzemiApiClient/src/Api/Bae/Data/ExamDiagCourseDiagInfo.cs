using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// コース区分別診断情報
    /// </summary>
    public class ExamDiagCourseDiagInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        ///  志望コース
        /// </summary>
        [JsonPropertyName("course")]
        public string Course { get; set; }

        /// <summary>
        ///  志望コース名
        /// </summary>
        [JsonPropertyName("courseName")]
        public string CourseName { get; set; }

        /// <summary>
        /// 優先順位
        /// </summary>
        [JsonPropertyName("priorityRanking")]
        public string PriorityRanking { get; set; }
    }
}
