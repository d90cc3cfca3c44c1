/*
 * Middle node of the exam subject tree: a detailed subject's code and name plus its
 * mandatory/select detail list. The list stays null when its key is absent, since System.Text.Json
 * sets only the properties it finds.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivAnotherExamSubjectDetailInfo
    {
        /// <summary>
        /// 詳細科目コード
        /// </summary>
        [JsonPropertyName("subjectDetailCode")]
        public string SubjectDetailCode { get; set; }

        /// <summary>
        /// 詳細科目名称
        /// </summary>
        [JsonPropertyName("subjectDetailName")]
        public string SubjectDetailName { get; set; }

        /// <summary>
        /// 入試科目必選詳細情報
        /// </summary>
        [JsonPropertyName("mandatorySelectSubjectDetailInformation")]
        public List<UnivAnotherExamMandatorySelectSubjectDetailInfo> MandatorySelectSubjectDetailInformation { get; set; }

    }
}
