using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// アカマイトークン情報取得のリクエストを保持するクラス
    /// </summary>
    public class AkamaiTokenGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// 呼び出すAPI名
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method { get; } = "common.akamaiToken.get";

        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public AkamaiTokenGetRequestParam Params { get; set; }
    }
}
