using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses
{
    /// <summary>
    /// JSインターフェースレスポンスを表すクラスの基底クラス
    /// </summary>
    public class JSInterfaceResponseBase
    {
        /// <summary>
        /// 応答先リクエストのID
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// エラー（成功時は null のため出力しない）
        /// </summary>
        [JsonPropertyName("error")]
        public JSInterfaceResponseBaseError? Error { get; set; }
    }

    /// <summary>
    /// JSインターフェースレスポンスのエラーを表すクラス
    /// </summary>
    public class JSInterfaceResponseBaseError
    {
        /// <summary>
        /// エラー種別
        /// </summary>
        [JsonPropertyName("code")]
        public int Code { get; set; }

        /// <summary>
        /// エラーコード
        /// </summary>
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// 付加情報
        /// </summary>
        [JsonPropertyName("data")]
        public Dictionary<string, string>? Data { get; set; }
    }
}
