using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 新着情報更新のレスポンスを保持するクラス
    /// </summary>
    public class NewArrivalUpdateResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 対象項目増減数が0ではありません。
        /// </summary>
        public const string ERROR_0114 = "0114";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public NewArrivalUpdateResponseResult Result { get; set; }
    }
}
