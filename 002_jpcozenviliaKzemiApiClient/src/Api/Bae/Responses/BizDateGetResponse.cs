namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

using System.Text.Json.Serialization;

/// <summary>
/// 業務日付取得に対する応答
/// </summary>
public class BizDateGetResponse: BaeApiResponseBase
{
    /// <summary> エラーコード 0047 </summary>
    public const string ERROR_0047 = "0047";

    /// <summary> エラーコード 0048 </summary>
    public const string ERROR_0048 = "0048";

    /// <summary> エラーコード 0068 </summary>
    public const string ERROR_0068 = "0068";

    /// <summary> エラーコード 0103 </summary>
    public const string ERROR_0103 = "0103";

    /// <summary>
    /// result
    /// </summary>
    [JsonPropertyName("result")]
    public BizDateGetResponseResult Result { get; set; }
}
