using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;

/// <summary>
///  Logoutのリクエストモデル
/// </summary>
public class LogoutApiRequest : AuthApiRequestBase
{
    /// <summary>セッションID</summary>
    [JsonPropertyName("sessionid")]
    [JsonRequired]
    public string SessionId { get; set; }
}
