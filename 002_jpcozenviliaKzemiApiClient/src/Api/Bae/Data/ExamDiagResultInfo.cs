using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断結果情報(CD)
    /// </summary>
    public class ExamDiagResultInfo : ExamDiagResultInfoBase
    {

        /// <summary>
        ///  コース区分別診断情報
        /// </summary>
        [JsonPropertyName("courseDiagnosisInformation")]
        public List<ExamDiagCourseDiagInfo> CourseDiagnosisInformation { get; set; }

        /// <summary>
        /// 推薦カード情報
        /// </summary>
        [JsonPropertyName("recommendKarteInformation")]
        public List<ExamDiagRecommendKarteInfo> RecommendKarteInformation { get; set; }
    }
}
