/*
 * Leaf of the university tree: an exam method kind and its name, held in
 * UnivScheduleInfo.methodInformation.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivMethodInfo
    {
        /// <summary>
        /// 試験方式区分
        /// </summary>
        [JsonPropertyName("methodKubun")]
        public string MethodKubun { get; set; }

        /// <summary>
        /// 試験方式名称
        /// </summary>
        [JsonPropertyName("methodName")]
        public string MethodName { get; set; }
    }
}
