using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 合格圏診断取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class ExaminationDiagnosisGetRequestParams
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// LINE
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 最新フラグ
        /// </summary>
        [JsonPropertyName("latestFlag")]
        public string LatestFlag { get; set; }
    }
}
