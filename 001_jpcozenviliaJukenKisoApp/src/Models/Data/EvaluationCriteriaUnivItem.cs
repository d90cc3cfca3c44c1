/*
 * JSON shape of one course's criteria: a course code paired with an object of integer correct-rate
 * thresholds and an image URL.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// ユニバ毎の判定基準
    /// </summary>
    public class EvaluationCriteriaUnivItem
    {

        [JsonPropertyName("univ_course_cd")]
        public string UnivCourseCd { get; set; }

        [JsonPropertyName("exam_evaluation_criterias")]
        public ExamEvaluationCriteriaData ExamEvaluationCriterias { get; set; }
    }

    /// <summary>
    /// Holds only values, with no comparison logic; the at-or-above, at-or-below and below meanings
    /// come from the field comments, so callers must apply them.
    /// </summary>
    public class ExamEvaluationCriteriaData
    {
        /// 正解率の割合。内容は"以上"
        [JsonPropertyName("correct_rate_high")]
        public int CorrectRateHigh { get; set; }

        /// 正解率の割合。内容は"以下"
        [JsonPropertyName("correct_rate_middle")]
        public int CorrectRateMiddle { get; set; }


        /// 正解率の割合。内容は"未満"
        [JsonPropertyName("correct_rate_low")]
        public int CorrectRateLow { get; set; }

        [JsonPropertyName("senior_correct_rate")]
        public int SeniorCorrectRate { get; set; }

        /// <summary>
        /// 画像URL
        /// </summary>
        [JsonPropertyName("image_url")]
        public string ImageUrl { get; set; }
    }
}
