using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// BAEAPI（JSON-RPC）応答の共通部
    /// </summary>
    public class BaeApiResponseBase
    {
        /// <summary>
        /// リクエストID
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// メッセージ（メンテナンス等、BAEからのお知らせ）
        /// </summary>
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// エラー
        /// </summary>
        [JsonPropertyName("error")]
        public BaeApiResponseError Error { get; set; }
    }

    /// <summary>
    /// BAEAPI（JSON-RPC）応答のエラー
    /// </summary>
    public class BaeApiResponseError
    {
        /// <summary>
        /// エラーメッセージ（"0056：～" のようにコードから始まる）
        /// </summary>
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// エラー詳細
        /// </summary>
        [JsonPropertyName("data")]
        public Dictionary<string, string> Data { get; set; }
    }
}
