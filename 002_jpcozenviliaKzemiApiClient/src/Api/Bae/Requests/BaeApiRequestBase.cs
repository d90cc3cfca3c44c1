/*
 * Base for JSON-RPC request bodies: each new instance gets a GUID id and version "2.0", and
 * subclasses supply the method name serialized as "method".
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ベースAPIのリクエストを保持するクラス
    /// </summary>
    public abstract class BaeApiRequestBase
    {
        /// <summary>
        /// リクエストごとにユニークなID
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; } = StringUtil.CreateGuid();

        /// <summary>
        /// 呼び出すAPI名
        /// </summary>
        [JsonPropertyName("method")]
        public abstract string Method { get; }

        /// <summary>
        /// JSON-RPCのバージョン
        /// </summary>
        [JsonPropertyName("jsonrpc")]
        public string JsonRpc { get; set; } = "2.0";

        /// <summary>
        /// Request のバリデーションチェックをする。
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValid()
        {
            // Fails if any envelope field is null or empty, such as an Id set to "" after
            // construction; overrides can add checks on their params.
            return (!string.IsNullOrEmpty(this.JsonRpc) &&
                    !string.IsNullOrEmpty(this.Id) &&
                    !string.IsNullOrEmpty(this.Method));
        }
    }
}
