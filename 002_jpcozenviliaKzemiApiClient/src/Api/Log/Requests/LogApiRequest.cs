namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;

using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using System.Text.Json.Serialization;

/// <summary>
/// ログAPIのリクエスト部を表現するモデルクラスです。
/// </summary>
public class LogApiRequest : BaeApiRequestBase
{
    /// <summary>
    /// Gets method
    /// </summary>
    [JsonPropertyName("method")]
    public override string Method { get; } = "log.add";

    /// <summary> パラメータ </summary>
    [JsonPropertyName("params")]
    public LogApiRequestParams Params { get; set; }
}
