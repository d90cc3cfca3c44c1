/*
 * JSON request for "question.submitAnswer". Its params describe one submitted answer: question
 * code and pattern, integer shuffle and result flags, and user and correct answers as string
 * lists. These mirror the fields returned in the app.answer.get response result.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// 問題コードの指定の問題で解答送信するリクエストを表すクラス
    /// </summary>
    public class QuestionSubmitAnswerRequest : JSInterfaceRequestBase
    {
        /// <summary>
        /// No default is set, so a missing "params" key leaves this null for whoever builds the
        /// event args from it.
        /// </summary>
        [JsonPropertyName("params")]
        public QuestionSubmitAnswerRequestParam Params { get; set; }

        [JsonPropertyName("method")]
        public override string Method { get; set; } = "question.submitAnswer";
    }
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストする
    /// 問題コードの指定の問題で解答送信するリクエストのパラメータを表すクラス
    /// </summary>
    public class QuestionSubmitAnswerRequestParam : JSInterfaceRequestParam
    {
        /// <summary>
        /// 問題コード
        /// </summary>
        [JsonPropertyName("questionCd")]
        public string QuestionCd { get; set; }

        /// <summary>
        /// 問題形式
        /// </summary>
        [JsonPropertyName("questionPattern")]
        public string QuestionPattern { get; set; }

        /// <summary>
        /// シャッフル有無
        /// </summary>
        [JsonPropertyName("shuffle")]
        public int Shuffle { get; set; }

        /// <summary>
        /// 正誤
        /// </summary>
        [JsonPropertyName("result")]
        public int Result { get; set; }

        /// <summary>
        /// ユーザー解答
        /// </summary>
        [JsonPropertyName("userAnswer")]
        public List<string> UserAnswer { get; set; }

        /// <summary>
        /// 正解
        /// </summary>
        [JsonPropertyName("correctAnswer")]
        public List<string> CorrectAnswer { get; set; }

    }
}
