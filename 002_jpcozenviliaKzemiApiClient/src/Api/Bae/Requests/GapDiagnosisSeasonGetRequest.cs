using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ギャップ診断項目取得要求クラス
    /// </summary>
    public class GapDiagnosisSeasonGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GapDiagnosisSeasonGetRequestParams Params { get; set; }

        /// <summary>
        /// リクエストメソッド
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "kzemiGapDiagnosis.gapDiagnosisSeason.get";
    }
}
