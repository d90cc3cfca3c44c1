using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 強弱情報(志望校科目)(CD)
    /// </summary>
    public class ExamDiagStrongWeakInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }

        /// <summary>
        /// 表示科目名
        /// </summary>
        [JsonPropertyName("displaySubjectName")]
        public string DisplaySubjectName { get; set; }

        /// <summary>
        /// 総合強弱区分
        /// </summary>
        [JsonPropertyName("strongWeak")]
        public string StrongWeak { get; set; }

        /// <summary>
        /// 科目詳細情報(集合)
        /// </summary>
        [JsonPropertyName("strongWeakSubjectDetailInformation")]
        public List<ExamDiagStrongWeakSubjectDetailInfo> StrongWeakSubjectDetailInformation { get; set; }
    }
}
