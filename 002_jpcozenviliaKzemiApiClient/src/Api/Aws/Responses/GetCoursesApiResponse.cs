/*
 * Response of GetCoursesAsync, holding its subject entries plus the inherited error fields.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    public class GetCoursesApiResponse : AwsApiJsonResponseBase
    {
        [JsonPropertyName("subjects")]
        public List<CoursesMasterSubjectInfo> Subjects { get; set; }
    }

}
