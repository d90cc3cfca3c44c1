using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目情報(API応答用)
    /// </summary>
    public class ExamDiagEntranceExamSubjectInfoForGet : ExamDiagEntranceExamSubjectInfo
    {

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 科目詳細コード(集合)
        /// </summary>
        [JsonPropertyName("examinationSubjectDetailInformation")]
        public new List<ExamDiagEntranceExamSubjectDetailInfoForGet> ExaminationSubjectDetailInformation { get; set; }
    }
}
