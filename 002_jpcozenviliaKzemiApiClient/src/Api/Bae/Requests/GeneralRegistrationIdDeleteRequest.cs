using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// デバイストークンID削除リクエストクラス
    /// </summary>
    public class GeneralRegistrationIdDeleteRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GeneralRegistrationIdDeleteRequestParams Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "profile.generalRegistrationId.delete";
    }
}
