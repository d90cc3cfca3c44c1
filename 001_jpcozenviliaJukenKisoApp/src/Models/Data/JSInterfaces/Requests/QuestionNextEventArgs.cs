/*
 * Event data copied from a question.next request's params. The question code and anxiety flag are
 * read once in the constructor and exposed read-only.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests;
namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// 問題コードの指定で次の問題に移動するリクエストが来たときに発火するイベントの引数を
    /// 表すクラス
    /// </summary>
    public class QuestionNextEventArgs : EventArgs
    {
        /// <summary>
        /// 問題コード
        /// </summary>
        public string QuestionCd { get; private set; }
        /// <summary>
        /// 不安フラグ
        /// </summary>
        public int AnxietyFlg { get; private set; }

        /// <summary>
        /// A null params argument throws here.
        /// </summary>
        public QuestionNextEventArgs(QuestionNextRequestParam @params)
        {
            this.QuestionCd = @params.QuestionCd;
            this.AnxietyFlg = @params.AnxietyFlg;
        }
    }
}
