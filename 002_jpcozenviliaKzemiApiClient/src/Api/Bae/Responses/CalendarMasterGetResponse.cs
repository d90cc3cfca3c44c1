namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

using System.Text.Json.Serialization;

/// <summary>
/// カレンダー情報取得要求・応答型一式を定義するクラスです
/// </summary>
public class CalendarMasterGetResponse : BaeApiResponseBase
{
    /// <summary>
    /// result
    /// </summary>
    [JsonPropertyName("result")]
    public CalendarMasterGetResponseResult Result { get; set; }
}
