using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 大学情報取得APIのレスポンス結果
    /// </summary>
    public class UniversityInfoGetResponseResult
    {
        /// <summary>
        /// 大学情報
        /// </summary>
        [JsonPropertyName("universityInformation")]
        public IList<UnivInfo> UniversityInformation { get; set; }
    }
}
