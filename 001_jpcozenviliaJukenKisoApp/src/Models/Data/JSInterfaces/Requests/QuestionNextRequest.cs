/*
 * JSON request for "question.next". Its params type carries the target question code and an
 * integer anxiety flag.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// 問題コードの指定で次の問題に移動するリクエストを表すクラス
    /// </summary>
    public class QuestionNextRequest : JSInterfaceRequestBase
    {
        /// <summary>
        /// Unlike the app.* requests, Params has no default, so it stays null unless it is set or
        /// present in the JSON.
        /// </summary>
        [JsonPropertyName("params")]
        public QuestionNextRequestParam Params { get; set; }

        [JsonPropertyName("method")]
        public override string Method { get; set; } = "question.next";
    }
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// 問題コードの指定で次の問題に移動するリクエストのパラメータを表すクラス
    /// </summary>
    public class QuestionNextRequestParam : JSInterfaceRequestParam
    {
        /// <summary>
        /// 問題コード
        /// </summary>
        [JsonPropertyName("questionCd")]
        public string QuestionCd { get; set; }

        /// <summary>
        /// 不安フラグ
        /// </summary>
        [JsonPropertyName("anxietyFlg")]
        public int AnxietyFlg { get; set; }
    }
}
