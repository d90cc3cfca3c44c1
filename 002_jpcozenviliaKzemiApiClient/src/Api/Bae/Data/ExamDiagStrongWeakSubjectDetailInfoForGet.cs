using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目詳細情報(API応答用)
    /// </summary>
    public class ExamDiagStrongWeakSubjectDetailInfoForGet : ExamDiagStrongWeakSubjectDetailInfo
    {
        /// <summary>
        /// 分野情報(集合)
        /// </summary>
        [JsonPropertyName("strongWeakFieldInformation")]
        public new List<ExamDiagStrongWeakFieldInfoForGet> StrongWeakFieldInformation { get; set; }
    }
}
