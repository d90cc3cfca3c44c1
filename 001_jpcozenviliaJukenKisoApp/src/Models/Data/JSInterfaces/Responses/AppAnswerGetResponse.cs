using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストした
    /// 解答の内容と正誤を取得するためのレスポンスを
    /// 表すクラス
    /// </summary>
    public class AppAnswerGetResponse : JSInterfaceResponseBase
    {
        /// <summary>
        /// Answer details returned to the test tool for the current question.
        /// </summary>
        [JsonPropertyName("result")]
        public AppAnswerGetResponseResult Result { get; set; }
    }

    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストした、
    /// 解答の内容と正誤を取得するためのレスポンスで
    /// 取得した結果を表すクラス
    /// </summary>
    public class AppAnswerGetResponseResult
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
