namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

using System.Text.Json.Serialization;

/// <summary>
/// Akamaiトークン取得のレスポンス結果
/// </summary>
public class AkamaiTokenGetResponseResult
{
    /// <summary>
    /// トークン
    /// </summary>
    [JsonPropertyName("token")]
    public string Token { get; set; }

    /// <summary>
    /// トークン名
    /// </summary>
    [JsonPropertyName("tokenName")]
    public string TokenName { get; set; }
}
