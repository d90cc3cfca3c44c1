using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 考えて分かるギャップ診断結果情報取得APIのレスポンス結果
    /// </summary>
    public class GapDiagnosisGetResponseResult
    {
        /// <summary>
        /// 診断結果情報
        /// </summary>
        [JsonPropertyName("diagnosisResultInformation")]
        public List<GapDiagResultInfo> DiagnosisResultInformation { get; set; }
    }
}
