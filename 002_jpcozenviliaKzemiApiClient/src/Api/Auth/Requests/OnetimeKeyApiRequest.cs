using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;

/// <summary>
/// ワンタイムキー取得のリクエストモデル
/// </summary>
public class OnetimeKeyApiRequest : AuthApiRequestBase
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
