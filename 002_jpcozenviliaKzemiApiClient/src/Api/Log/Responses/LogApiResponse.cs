namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Responses;

using Bae.Responses;
using System.Text.Json.Serialization;

/// <summary>
/// Logの応答
/// </summary>
public class LogApiResponse : BaeApiResponseBase
{
    /// <summary>
    /// result
    /// </summary>
    [JsonPropertyName("result")]
    public int Result { get; set; }
}
