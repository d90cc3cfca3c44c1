using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;

/// <summary>
/// セッション情報更新のリクエストモデル
/// </summary>
public class UpdateApiRequest : AuthApiRequestBase
{
    /// <summary>セッションID</summary>
    [JsonPropertyName("sessionid")]
    [JsonRequired]
    public string SessionId { get; set; }

    /// <summary>認証ID</summary>
    [JsonPropertyName("authid")]
    [JsonRequired]
    public string AuthId { get; set; }
}
