using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;

/// <summary>
/// ワンタイムキー取得APIの結果モデル
/// </summary>
public class OnetimeKeyApiResponse : AuthApiResponseBase
{
    /// <summary>ワンタイムID</summary>
    [JsonPropertyName("onetimeid")] public string OnetimeId { get; set; }
}
