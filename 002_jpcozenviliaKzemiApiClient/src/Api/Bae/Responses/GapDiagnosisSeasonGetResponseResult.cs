using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 考えて分かるギャップ診断時期情報取得APIのレスポンス結果
    /// </summary>
    public class GapDiagnosisSeasonGetResponseResult
    {
        /// <summary>
        /// 診断時期情報
        /// </summary>
        [JsonPropertyName("diagnosisTimeInformation")]
        public List<GapDiagSeasonInfo> DiagnosisTimeInformation { get; set; }
    }
}
