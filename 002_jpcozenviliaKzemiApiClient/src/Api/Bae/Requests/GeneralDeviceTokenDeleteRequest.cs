using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// デバイストークン削除リクエストクラス
    /// </summary>
    public class GeneralDeviceTokenDeleteRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GeneralDeviceTokenDeleteRequestParams Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "profile.generalDeviceToken.delete";
    }
}
