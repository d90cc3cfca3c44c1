/*
 * Reply body for question.next, wrapping the shared exec-result object, which stays null until
 * assigned.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストした
    /// 問題コードの指定で次の問題に移動処理のためのレスポンスを表すクラス
    /// </summary>
    public class QuestionNextResponse : JSInterfaceResponseBase
    {
        [JsonPropertyName("result")]
        public JSInterfaceResponseExecResult Result { get; set; }
    }
}
