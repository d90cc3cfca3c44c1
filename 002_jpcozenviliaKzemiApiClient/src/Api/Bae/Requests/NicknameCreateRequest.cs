using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ニックネーム設定リクエストクラス
    /// </summary>
    public class NicknameCreateRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public NicknameCreateRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "profile.nickname.create";
    }
}
