using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// ニックネーム新規登録
    /// </summary>
    public class NicknameCreateResponseResult
    {
        /// <summary>
        /// 登録結果
        /// </summary>
        [JsonPropertyName("registrationResult")]
        public object RegistrationResult { get; set; }
    }
}
