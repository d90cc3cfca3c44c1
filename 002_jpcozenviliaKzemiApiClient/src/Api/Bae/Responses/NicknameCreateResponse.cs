using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// ニックネーム新規登録
    /// </summary>
    public class NicknameCreateResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 許可されていない文字
        /// </summary>
        public const string ERROR_0097 = "0097";

        /// <summary>
        /// ニックネーム重複
        /// </summary>
        public const string ERROR_0098 = "0098";

        /// <summary>
        /// ニックネームの登録件数が2000件以上
        /// </summary>
        public const string ERROR_0099 = "0099";

        /// <summary>
        /// 検索件数が上限
        /// </summary>
        public const string ERROR_0100 = "0100";

        /// <summary>
        /// ニックネーム.DB登録文字数が6～13文字にて
        /// 違反しているときエラー
        /// </summary>
        public const string ERROR_0181 = "0181";

        /// <summary>
        /// ニックネーム.使⽤禁止⽂字に
        /// 違反しているときエラー
        /// </summary>
        public const string ERROR_0182 = "0182";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public NicknameCreateResponseResult Result { get; set; }
    }
}
