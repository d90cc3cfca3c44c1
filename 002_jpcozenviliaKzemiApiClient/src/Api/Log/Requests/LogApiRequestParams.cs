namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;

using KzemiApiClient.Api.Log.Data;
using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// ログAPIのリクエストのリクエスト部パラメータ
/// </summary>
public class LogApiRequestParams
{
    /// <summary>
    /// ログ
    /// </summary>
    [JsonPropertyName("logs")]
    public IList<LogRecord> Logs { get; set; }
}
