using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// KVS共通情報取得リクエストクラス
    /// </summary>
    public class KvsGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public KvsGetRequestParam Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "common.kvs.get";
    }

    /// <summary>
    /// KVS共通情報取得リクエストパラメータ
    /// </summary>
    public class KvsGetRequestParam
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// アプリケーションID
        /// </summary>
        [JsonPropertyName("appliID")]
        public string AppliID { get; set; }

        /// <summary>
        /// KVSキー定義1
        /// </summary>
        [JsonPropertyName("kvsKey1")]
        public string KvsKey1 { get; set; }

        /// <summary>
        /// KVSキー定義2
        /// </summary>
        [JsonPropertyName("kvsKey2")]
        public string KvsKey2 { get; set; } = string.Empty;

        /// <summary>
        /// KVSキー定義3
        /// </summary>
        [JsonPropertyName("kvsKey3")]
        public string KvsKey3 { get; set; } = string.Empty;
    }
}
