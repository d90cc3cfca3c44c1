using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目情報(CD)
    /// </summary>
    public class ExamDiagEntranceExamSubjectInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }

        /// <summary>
        /// 科目詳細コード(集合)
        /// </summary>
        [JsonPropertyName("examinationSubjectDetailInformation")]
        public List<ExamDiagEntranceExamSubjectDetailInfo> ExaminationSubjectDetailInformation { get; set; }
    }
}
