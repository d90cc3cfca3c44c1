using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目詳細情報(CD)
    /// </summary>
    public class ExamDiagStrongWeakSubjectDetailInfo
    {
        /// <summary>
        /// 表示科目詳細名
        /// </summary>
        [JsonPropertyName("displaySubjectDetailName")]
        public string DisplaySubjectDetailName { get; set; }

        /// <summary>
        /// 分野情報(集合)
        /// </summary>
        [JsonPropertyName("strongWeakFieldInformation")]
        public List<ExamDiagStrongWeakFieldInfo> StrongWeakFieldInformation { get; set; }
    }
}
