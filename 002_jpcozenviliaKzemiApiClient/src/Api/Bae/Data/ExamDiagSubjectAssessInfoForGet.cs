using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目別成績(API応答用)
    /// </summary>
    public class ExamDiagSubjectAssessInfoForGet : ExamDiagSubjectAssessInfo
    {
        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string SubjectName { get; set; }
    }
}
