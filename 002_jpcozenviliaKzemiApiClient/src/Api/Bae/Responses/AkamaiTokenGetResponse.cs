namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

using System.Text.Json.Serialization;

/// <summary>
/// Akamaiトークン取得に対する応答
/// </summary>
public class AkamaiTokenGetResponse : BaeApiResponseBase
{
    /// <summary>
    /// result
    /// </summary>
    [JsonPropertyName("result")]
    public AkamaiTokenGetResponseResult Result { get; set; }
}
