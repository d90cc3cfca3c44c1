using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// KVS共通情報設定リクエストクラス
    /// </summary>
    public class KvsSetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public KvsSetRequestParam Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "common.kvs.set";
    }

    /// <summary>
    /// KVS共通情報登録リクエストパラメータ
    /// </summary>
    public class KvsSetRequestParam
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

        /// <summary>
        /// KVS情報
        /// </summary>
        [JsonPropertyName("kvsValue")]
        public string KvsValue { get; set; }
    }
}
