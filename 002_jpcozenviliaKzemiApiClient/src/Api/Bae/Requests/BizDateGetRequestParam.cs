using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 業務日付取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class BizDateGetRequestParam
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
    }
}
