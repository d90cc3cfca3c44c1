/*
 * Response of GetExamsAsync. Exams are grouped per subject, and each subject carries its code,
 * name and a list of exam summaries.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    /// <summary>
    /// The inherited ErrorCd is checked first by ExeWebApiAsync, so a returned instance has no
    /// error code.
    /// </summary>
    public class GetExamsApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 試験教科
        /// </summary>
        [JsonPropertyName("subjects")]
        public List<GetExamsApiResponseSubject> Subjects { get; set; }
    }

    /// <summary>
    /// One subject group. SubjectCd pairs with the SubjectCd field of GetExamInfoApiRequest when
    /// asking for a single exam's details.
    /// </summary>
    public class GetExamsApiResponseSubject
    {
        /// <summary>
        /// 教科コード
        /// </summary>
        [JsonPropertyName("subjectCd")]
        public string SubjectCd { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 試験情報
        /// </summary>
        [JsonPropertyName("exams")]
        public List<ExamInfoSummaryData> Exams { get; set; }
    }
}
