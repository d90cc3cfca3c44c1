/*
 * Event data built from a question.submitAnswer request's params. Private setters keep handlers
 * from reassigning the copied values.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests;
namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 解答送信するリクエストが来たときに発火するイベントの引数を
    /// 表すクラス
    /// </summary>
    public class QuestionSubmitAnswerEventArgs : EventArgs
    {
        /// <summary>
        /// 問題コード
        /// </summary>
        public string QuestionCd { get; private set; }

        /// <summary>
        /// 問題形式
        /// </summary>
        public string QuestionPattern { get; private set; }

        /// <summary>
        /// シャッフル有無
        /// </summary>
        public int Shuffle { get; private set; }

        /// <summary>
        /// 正誤
        /// </summary>
        public int Result { get; private set; }

        /// <summary>
        /// ユーザー解答
        /// </summary>
        public List<string> UserAnswer { get; private set; }

        /// <summary>
        /// 正解
        /// </summary>
        public List<string> CorrectAnswer { get; private set; }

        /// <summary>
        /// The scalars are copied, but both answer lists are the same List instances held by
        /// params, so a change on either side shows through on the other. Null params throws.
        /// </summary>
        public QuestionSubmitAnswerEventArgs(QuestionSubmitAnswerRequestParam @params)
        {
            this.QuestionCd = @params.QuestionCd;
            this.QuestionPattern = @params.QuestionPattern;
            this.Shuffle = @params.Shuffle;
            this.Result = @params.Result;
            this.UserAnswer = @params.UserAnswer;
            this.CorrectAnswer = @params.CorrectAnswer;
        }
    }
}
