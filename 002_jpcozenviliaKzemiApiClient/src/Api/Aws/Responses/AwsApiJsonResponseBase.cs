/*
 * Fields common to every response of this API, read by ExeWebApiAsync to detect application-level
 * errors.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    /// <summary>
    /// ExeWebApiAsync accepts only types derived from this class. A non-empty ErrorCd turns the
    /// reply into an AppException.
    /// </summary>
    public class AwsApiJsonResponseBase
    {
        [JsonPropertyName("errorCd")]
        public string ErrorCd { get; set; }

        [JsonPropertyName("errorMsg")]
        public string ErrorMsg { get; set; }
    }
}
