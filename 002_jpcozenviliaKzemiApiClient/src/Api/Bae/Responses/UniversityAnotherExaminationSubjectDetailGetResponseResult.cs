using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 大学別入試科目詳細取得APIのレスポンス結果
    /// </summary>
    public class UniversityAnotherExaminationSubjectDetailGetResponseResult
    {
        /// <summary>
        /// 大学別入試科目詳細情報
        /// </summary>
        [JsonPropertyName("universityExaminationSubjectDetailInformation")]
        public List<UnivAnotherExamSubjectInfo> UniversityExaminationSubjectDetailInformation { get; set; }
    }
}
