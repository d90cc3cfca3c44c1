using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 大学情報取得のレスポンスを保持するクラス
    /// </summary>
    public class UniversityInfoGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 存在しない会員IDを指定
        /// </summary>
        public const string ERROR_0032 = "0032";

        /// <summary>
        /// 文字数エラー
        /// </summary>
        public const string ERROR_0275 = "0275";

        /// <summary>
        /// 入力禁止文字(IATAコード)
        /// </summary>
        public const string ERROR_0276 = "0276";

        /// <summary>
        /// 入力禁止文字(大学名称)
        /// </summary>
        public const string ERROR_0277 = "0277";

        /// <summary>
        /// 入力禁止文字(検索ワード)
        /// </summary>
        public const string ERROR_0278 = "0278";

        /// <summary>
        /// 同一試験時期内大学IDが重複
        /// </summary>
        public const string ERROR_0279 = "0279";

        /// <summary>
        /// 条件外の対象項目増減数
        /// </summary>
        public const string ERROR_0280 = "0280";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public UniversityInfoGetResponseResult Result { get; set; }
    }
}
