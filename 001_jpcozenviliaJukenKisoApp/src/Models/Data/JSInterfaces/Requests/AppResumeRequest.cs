/*
 * Request body with the fixed method "app.resume" and an empty params object, created by default
 * so it never serialises as null.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// アプリをスリープから復帰するためのリクエストを表すクラス
    /// </summary>
    public class AppResumeRequest : JSInterfaceRequestBase
    {
        [JsonPropertyName("method")]
        public override string Method { get; set; } = "app.resume";
        [JsonPropertyName("params")]
        public JSInterfaceRequestParam Params { get; set; } = new JSInterfaceRequestParam();
    }
}
