using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// マイルーム新着情報取得のレスポンスを保持するクラス
    /// </summary>
    public class MyRoomNewArrivalGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 新規HOME情報アカウントに受講中学年の無受講学年が登録されている
        /// </summary>
        public const string ERROR_0056 = "0056";

        /// <summary>
        /// クラウドアセンブリKVSテーブルに処理対象のレコードが存在しない
        /// </summary>
        public const string ERROR_0120 = "0120";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public MyRoomNewArrivalGetResponseResult Result { get; set; }
    }
}
