using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;

/// <summary>
/// アプリ内連携セッション情報
/// </summary>
public class AuthApiResponseSession
{
    /// <summary>シークレット属性</summary>
    [JsonPropertyName("secure")] public string Secure { get; set; }

    /// <summary>キーの名称</summary>
    [JsonPropertyName("name")] public string Name { get; set; }

    /// <summary>IDの値</summary>
    [JsonPropertyName("id")] public string Id { get; set; }
}
