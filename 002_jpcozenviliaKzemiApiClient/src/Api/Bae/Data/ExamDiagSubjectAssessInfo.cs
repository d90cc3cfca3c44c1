using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目別成績(CD)
    /// </summary>
    public class ExamDiagSubjectAssessInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }

        /// <summary>
        /// 科目偏差値
        /// </summary>
        [JsonPropertyName("deviation")]
        public int Deviation { get; set; }
    }
}
