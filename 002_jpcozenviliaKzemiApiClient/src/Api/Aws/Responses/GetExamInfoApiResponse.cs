/*
 * Response of GetExamInfoAsync, wrapping a single exam detail object plus the inherited error
 * fields.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    public class GetExamInfoApiResponse : AwsApiJsonResponseBase
    {
        [JsonPropertyName("examInfo")]
        public ExamInfoDetailData ExamInfo { get; set; }
    }
}
