using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ギャップ診断項目取得要求クラス
    /// </summary>
    public class GapDiagnosisGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GapDiagnosisGetRequestParams Params { get; set; }

        /// <summary>
        /// リクエストメソッド
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "kzemiGapDiagnosis.gapDiagnosis.get";
    }
}
