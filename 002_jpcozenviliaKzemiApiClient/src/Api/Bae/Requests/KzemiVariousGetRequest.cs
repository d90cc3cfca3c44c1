using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// eセミナ共通情報取得リクエストクラス
    /// </summary>
    public class KzemiVariousGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public KzemiVariousGetRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "comunication.kzemiVarious.get";
    }

    /// <summary>
    /// eセミナ共通情報取得リクエストクラス
    /// </summary>
    public class KzemiVariousGetRequestParam
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public object MemberID { get; set; }

        /// <summary>
        /// ラインコード
        /// </summary>
        [JsonPropertyName("line")]
        public object Line { get; set; }

        /// <summary>
        /// 学年年次コード
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public object SchoolYearCode { get; set; }

        /// <summary>
        /// データ抽出区分
        /// </summary>
        [JsonPropertyName("acquisitionKubun")]
        public object AcquisitionKubun { get; set; }
    }
}
