namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

using System.Text.Json.Serialization;

/// <summary>
/// 業務日付取得の応答結果
/// </summary>
public class BizDateGetResponseResult
{
    /// <summary> 日付 </summary>
    [JsonPropertyName("bizDate")]
    public string BizDate { get; set; }

    /// <summary> 年月 </summary>
    [JsonPropertyName("yearMonthNo")]
    public string YearMonthNo { get; set; }
}
