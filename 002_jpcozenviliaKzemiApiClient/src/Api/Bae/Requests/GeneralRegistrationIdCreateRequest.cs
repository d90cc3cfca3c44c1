using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// デバイストークンID登録リクエストクラス
    /// </summary>
    public class GeneralRegistrationIdCreateRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GeneralRegistrationIdCreateRequestParams Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "profile.generalRegistrationId.create";
    }
}
