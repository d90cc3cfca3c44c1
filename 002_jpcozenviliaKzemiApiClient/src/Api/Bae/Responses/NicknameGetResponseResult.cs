using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// ニックネーム取得のレスポンス結果
    /// </summary>
    public class NicknameGetResponseResult
    {
        /// <summary>
        /// ニックネーム
        /// </summary>
        [JsonPropertyName("nickname")]
        public string Nickname { get; set; }
    }
}
