/*
 * JSON root of the pass/fail criteria: a per-course list of evaluation criteria and a list of
 * achievement thresholds.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// 合否判定基準
    /// </summary>
    public class EvaluationCriteria
    {
        /// <summary>
        /// ユニバ毎の判定基準群
        /// </summary>
        [JsonPropertyName("evaluation_criterias")]
        public List<EvaluationCriteriaUnivItem> EvaluationCriterias { get; set; }

        [JsonPropertyName("achievement_thresholds")]
        public List<AchievementThresholdItem> AchievementThresholds { get; set; } 
    }
}
