/*
 * Reply body for question.submitAnswer, wrapping the shared exec-result object, which stays null
 * until assigned.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストした
    /// 問題コードの指定の問題で解答送信処理のためのレスポンスを表すクラス
    /// </summary>
    public class QuestionSubmitAnswerResponse : JSInterfaceResponseBase
    {
        [JsonPropertyName("result")]
        public JSInterfaceResponseExecResult Result { get; set; }
    }
}
