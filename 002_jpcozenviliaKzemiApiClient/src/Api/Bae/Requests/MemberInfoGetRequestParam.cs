using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 会員情報取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class MemberInfoGetRequestParam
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
        /// キャッシュフラグ
        /// </summary>
        [JsonPropertyName("cacheFlag")]
        public string CacheFlag { get; set; }
    }
}
