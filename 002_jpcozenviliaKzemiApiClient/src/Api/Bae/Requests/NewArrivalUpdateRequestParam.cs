using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 新着情報更新のリクエストパラメータを保持するクラス
    /// </summary>
    public class NewArrivalUpdateRequestParam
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
        /// 新着カテゴリ
        /// </summary>
        [JsonPropertyName("newArrivalsCategory")]
        public string NewArrivalsCategory { get; set; }
    }
}
