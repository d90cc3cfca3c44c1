using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員情報取得のレスポンスを保持するクラス
    /// </summary>
    public class MemberInfoGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// コードが不明です
        /// </summary>
        public const string ERROR_0045 = "0045";

        /// <summary>
        /// ここで定義していない ERROR_ コードはドキュメントを参照すること
        /// </summary>
        public const string ERROR_0004 = "0004";

        /// <summary>
        /// ここで定義していない ERROR_ コードはドキュメントを参照すること
        /// </summary>
        public const string ERROR_0032 = "0032";

        /// <summary>
        /// 会員情報の取得失敗時処理
        /// </summary>
        public const string ERROR_0056 = "0056";

        /// <summary>
        /// ここで定義していない ERROR_ コードはドキュメントを参照すること
        /// </summary>
        public const string ERROR_0068 = "0068";

        /// <summary>
        /// ここで定義していない ERROR_ コードはドキュメントを参照すること
        /// </summary>
        public const string ERROR_0106 = "0106";

        /// <summary>
        /// ここで定義していない ERROR_ コードはドキュメントを参照すること
        /// </summary>
        public const string ERROR_0095 = "0095";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public MemberInfoGetResponseResult Result { get; set; }
    }
}
