/*
 * Request body with the fixed method "app.sleep" and an empty params object, created by default so
 * it never serialises as null.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// アプリをスリープするためのリクエストを表すクラス
    /// </summary>
    public class AppSleepRequest : JSInterfaceRequestBase
    {
        [JsonPropertyName("method")]
        public override string Method { get; set; } = "app.sleep";
        [JsonPropertyName("params")]
        public JSInterfaceRequestParam Params { get; set; } = new JSInterfaceRequestParam();
    }
}
