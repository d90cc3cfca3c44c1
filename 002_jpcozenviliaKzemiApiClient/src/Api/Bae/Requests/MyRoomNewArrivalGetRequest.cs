using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// マイルーム新着情報取得リクエストクラス
    /// </summary>
    public class MyRoomNewArrivalGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public MyRoomNewArrivalGetRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "comunication.myRoomNewArrival.get";
    }
}
