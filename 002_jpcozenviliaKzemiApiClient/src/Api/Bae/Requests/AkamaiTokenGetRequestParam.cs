using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// アカマイトークン情報取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class AkamaiTokenGetRequestParam
    {
        /// <summary>
        /// url
        /// </summary>
        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// アクセスリスト
        /// </summary>
        [JsonPropertyName("accessList")]
        public IList<string> AccessList { get; set; }
    }
}
