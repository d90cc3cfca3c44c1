using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 汎用会員情報取得リクエストクラス
    /// </summary>
    public class GeneralPurposeMemberInfoGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GeneralPurposeMemberInfoGetRequestParam Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "profile.generalPurposeMemberInfo.get";
    }

    /// <summary>
    /// 汎用会員情報取得リクエストパラメータ
    /// </summary>
    public class GeneralPurposeMemberInfoGetRequestParam
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// キャッシュ取得区分
        /// </summary>
        [JsonPropertyName("cacheFlag")]
        public string CacheFlag { get; set; }
    }
}
