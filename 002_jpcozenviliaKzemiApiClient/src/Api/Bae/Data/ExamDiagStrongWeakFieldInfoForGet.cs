using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 分野情報(API応答用)
    /// </summary>
    public class ExamDiagStrongWeakFieldInfoForGet : ExamDiagStrongWeakFieldInfo
    {
        /// <summary>
        /// 分野名
        /// </summary>
        [JsonPropertyName("fieldName")]
        public string FieldName { get; set; }

        /// <summary>
        /// 総合強弱名
        /// </summary>
        [JsonPropertyName("strongWeakName")]
        public string StrongWeakName { get; set; }
    }
}
