/*
 * JSON body of the timeAdd POST built by StudyCastApi.RequestTimeAddAsync, carrying category,
 * seconds studied and user key. That method caps Time at 86,400 before building this object.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Requests
{
    public class TimeAddRequest
    {
        /// <summary>
        /// 1:日本史,2:世界史ほか
        /// </summary>
        [JsonPropertyName("category")]
        public string? Category { get; set; }

        /// <summary>
        /// 最後に「達成」した時刻以降、何秒間勉強をしたかの情報, 24*60*60=86,400秒超えている場合は86,400を指定
        /// </summary>
        [JsonPropertyName("time")]
        public int Time { get; set; }

        /// <summary>
        /// エレメンタリa/b/c及び個別の個人ID, userIdに格納されているハッシュ
        /// </summary>
        [JsonPropertyName("userKey")]
        public string UserKey { get; set; }
    }
}
