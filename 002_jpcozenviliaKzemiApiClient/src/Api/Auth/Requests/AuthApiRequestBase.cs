using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;

/// <summary>
///     　認証リクエストの基底モデル
/// </summary>
public class AuthApiRequestBase
{
    /// <summary>アプリケーションID</summary>
    [JsonPropertyName("app_id")]
    [JsonRequired]
    public string AppId { get; set; }
}
