/*
 * Response of the university search, whose list SearchUnivAsync returns directly. A missing list
 * stays null.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    /// <summary>
    /// 共通パス検索API 大学検索APIレスポンス
    /// </summary>
    public class ExamSearchUnivApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// SearchUnivAsync returns this list as it stands, so callers must handle null as well as
        /// empty.
        /// </summary>
        [JsonPropertyName("univList")]
        public List<ExamSearchUnivMasterUnivInfo> UnivList { get; set; }
    }
}
