using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断情報(CD)
    /// </summary>
    public class GapDiagInfo
    {
        /// <summary>
        ///  大学特性情報
        /// </summary>
        [JsonPropertyName("universityAttributeInformation")]
        public GapDiagUnivAttrInfo UniversityAttributeInformation { get; set; }

        /// <summary>
        /// 志望校大学アドバイス
        /// </summary>
        [JsonPropertyName("choiceUniversityAdvice")]
        public GapDiagChoiceUnivAdvice ChoiceUniversityAdvice { get; set; }

        /// <summary>
        /// 科目優先順位
        /// </summary>
        [JsonPropertyName("subjectPriorityOrder")]
        public List<GapDiagSubjectPriorityOrder> SubjectPriorityOrder { get; set; }

        /// <summary>
        /// 学習科目優先順位
        /// </summary>
        [JsonPropertyName("learningSubjectPriorityOrder")]
        public List<GapDiagLearningSubjectPriorityOrder> LearningSubjectPriorityOrder { get; set; }

        /// <summary>
        /// 診断時期情報
        /// </summary>
        [JsonPropertyName("diagnosisTimeInformation")]
        public GapDiagSeasonInfo DiagnosisTimeInformation { get; set; }

        /// <summary>
        /// 総合GTZGAP
        /// </summary>
        [JsonPropertyName("gtzGap")]
        public GapDiagGtzGapInfo GtzGap { get; set; }

        /// <summary>
        /// 学習科目優先順位(GAP考慮)
        /// </summary>
        [JsonPropertyName("learningSubjectPriorityOrderConsiderGap")]
        public List<GapDiagLearningSubjectPriorityOrderConsiderGap> LearningSubjectPriorityOrderConsiderGap { get; set; }

        /// <summary>
        /// 科目別優先分野アドバイス
        /// </summary>
        [JsonPropertyName("priorityFieldAdviceBySubject")]
        public List<GapDiagPriorityFieldAdviceBySubject> PriorityFieldAdviceBySubject { get; set; }

        /// <summary>
        /// 推奨動画視聴URL(CD)
        /// </summary>
        [JsonPropertyName("recommendedVideoUrl")]
        public List<GapDiagRecommendedVideoUrl> RecommendedVideoUrl { get; set; }

        /// <summary>
        /// 推奨デジタル教材(CD)
        /// </summary>
        [JsonPropertyName("recommendDigitalLessons")]
        public List<GapDiagRecommendedDigitalLesson> RecommendDigitalLessons { get; set; }

        /// <summary>
        /// 出るキソ診断獲得得点数(CD)
        /// </summary>
        [JsonPropertyName("derukisoInformation")]
        public List<GapDiagDerukisoInfo> DerukisoInformation { get; set; }
    }
}
