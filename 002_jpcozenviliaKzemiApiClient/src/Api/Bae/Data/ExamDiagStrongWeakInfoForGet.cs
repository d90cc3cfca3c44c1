using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 強弱情報(志望校科目)(API応答用)
    /// </summary>
    public class ExamDiagStrongWeakInfoForGet : ExamDiagStrongWeakInfo
    {

        /// <summary>
        ///  総合強弱名
        /// </summary>
        [JsonPropertyName("strongWeakName")]
        public string StrongWeakName { get; set; }

        /// <summary>
        /// 科目詳細情報(集合)
        /// </summary>
        [JsonPropertyName("strongWeakSubjectDetailInformation")]
        public new List<ExamDiagStrongWeakSubjectDetailInfoForGet> StrongWeakSubjectDetailInformation { get; set; }
    }
}
