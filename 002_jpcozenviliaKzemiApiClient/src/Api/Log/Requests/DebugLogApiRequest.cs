namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;

using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// デバッグログAPIのリクエスト
/// </summary>
public class DebugLogApiRequest
{
    /// <summary> ログ </summary>
    [JsonPropertyName("logs")]
    public IList<LogRecord> Logs { get; set; }
}
