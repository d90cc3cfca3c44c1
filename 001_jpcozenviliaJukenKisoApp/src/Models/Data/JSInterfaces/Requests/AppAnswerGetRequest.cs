/*
 * Request body with the fixed method "app.answer.get" and an empty params object, so a new
 * instance needs no further setup before serialising.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// 解答の内容と正誤を取得するリクエストを表すクラス
    /// </summary>
    public class AppAnswerGetRequest : JSInterfaceRequestBase
    {
        [JsonPropertyName("method")]
        public override string Method { get; set; } = "app.answer.get";
        [JsonPropertyName("params")]
        public JSInterfaceRequestParam Params { get; set; } = new JSInterfaceRequestParam();
    }
}
