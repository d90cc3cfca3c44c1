/*
 * JSON record of one question's outcome in a subunit: anxiety, time-up, correct and answered flags
 * plus two integer timings. The fixed key names must stay unchanged for stored data to read back.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// 学習データ情報.
    /// </summary>
    public class BreakSubunitQuestion
    {
        /// <summary>
        /// Stored under "question_cd"; the time-up key below mixes cases as "is_timeUp" and must
        /// match exactly.
        /// </summary>
        [JsonPropertyName("question_cd")]
        public string QuestionCd { get; set; }

        /// <summary>
        /// 不安フラグ
        /// </summary>
        [JsonPropertyName("is_anxiety")]
        public bool IsAnxiety { get; set; }

        /// <summary>
        /// 時間切れflg
        /// </summary>
        [JsonPropertyName("is_timeUp")]
        public bool IsTimeUp { get; set; }

        /// <summary>
        /// 正解or不正解
        /// </summary>
        [JsonPropertyName("is_correct")]
        public bool IsCorrect { get; set; }

        /// <summary>
        /// 回答したかどうか
        /// </summary>
        [JsonPropertyName("is_answered")]
        public bool IsAnswered { get; set; }

        /// <summary>
        /// 解答時間
        /// </summary>
        [JsonPropertyName("answer_time")]
        public int AnswerTime { get; set; }

        /// <summary>
        /// 試行時間
        /// </summary>
        [JsonPropertyName("trial_time")]
        public int TrialTime { get; set; }
    }
}
