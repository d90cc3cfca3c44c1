/*
 * Response carrying a single result code for the study-cast key deletion call.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    public class DeleteStudyCastKeyApiResponse : AwsApiJsonResponseBase
    {
        [JsonPropertyName("resultCd")]
        public string ResultCd { get; set; }
    }
}
