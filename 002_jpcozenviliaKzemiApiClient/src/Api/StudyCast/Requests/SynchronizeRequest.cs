/*
 * JSON body of the synchronize PATCH built by StudyCastApi. It carries only userKey.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Requests
{
    public class SynchronizeRequest
    {
        /// <summary>
        /// エレメンタリa/b/c及び個別の個人ID, userIdに格納されているハッシュ
        /// </summary>
        [JsonPropertyName("userKey")]
        public string UserKey { get; set; }
    }
}
