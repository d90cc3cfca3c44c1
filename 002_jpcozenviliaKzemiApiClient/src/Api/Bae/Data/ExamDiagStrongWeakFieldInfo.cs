using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 分野情報(CD)
    /// </summary>
    public class ExamDiagStrongWeakFieldInfo
    {
        /// <summary>
        /// 分野区分
        /// </summary>
        [JsonPropertyName("fieldCode")]
        public string FieldCode { get; set; }

        /// <summary>
        ///  総合強弱区分
        /// </summary>
        [JsonPropertyName("strongWeak")]
        public string StrongWeak { get; set; }
    }
}
