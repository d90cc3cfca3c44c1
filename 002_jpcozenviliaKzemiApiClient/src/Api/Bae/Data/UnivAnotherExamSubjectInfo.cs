/*
 * Top node of the exam subject tree: a subject's code and name with its detailed subjects, each of
 * which holds mandatory/select details.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivAnotherExamSubjectInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }

        /// <summary>
        /// 科目名称
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 入試科目詳細情報
        /// </summary>
        [JsonPropertyName("examinationSubjectDetailInformation")]
        public List<UnivAnotherExamSubjectDetailInfo> ExaminationSubjectDetailInformation { get; set; }

    }
}
