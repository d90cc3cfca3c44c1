using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 推薦カード情報(CD)
    /// </summary>
    public class ExamDiagRecommendKarteInfo
    {
        /// <summary>
        /// 科目区分
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        /// カテゴリ
        /// </summary>
        [JsonPropertyName("categoryID")]
        public string CategoryID { get; set; }

        /// <summary>
        /// カテゴリ名
        /// </summary>
        [JsonPropertyName("categoryName")]
        public string CategoryName { get; set; }

        /// <summary>
        /// カリキュラム種別
        /// </summary>
        [JsonPropertyName("curriculumTypeID")]
        public string CurriculumTypeID { get; set; }

        /// <summary>
        /// カリキュラム種別名
        /// </summary>
        [JsonPropertyName("curriculumName")]
        public string CurriculumName { get; set; }

        /// <summary>
        /// アプローチ標準時間
        /// </summary>
        [JsonPropertyName("approachStandardTime")]
        public string ApproachStandardTime { get; set; }

        /// <summary>
        /// 優先順位
        /// </summary>
        [JsonPropertyName("priorityRanking")]
        public string PriorityRanking { get; set; }
    }
}
