using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目別成績(CD)
    /// </summary>
    public class GapDiagSubjectAssessInfo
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
        /// 科目詳細コード
        /// </summary>
        [JsonPropertyName("subjectDetailCode")]
        public string SubjectDetailCode { get; set; }

        /// <summary>
        /// 科目詳細名
        /// </summary>
        [JsonPropertyName("subjectDetailName")]
        public string SubjectDetailName { get; set; }

        /// <summary>
        /// GTZ
        /// </summary>
        [JsonPropertyName("gtz")]
        public string Gtz { get; set; }

        /// <summary>
        /// 科目偏差値
        /// </summary>
        [JsonPropertyName("deviation")]
        public string Deviation { get; set; }
    }
}
