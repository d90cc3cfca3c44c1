using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;

/// <summary>
///　認証結果の基底モデル
/// </summary>
public class AuthApiResponseBase
{
    /// <summary>結果</summary>
    [JsonPropertyName("result")] public string Result { get; set; }

    /// <summary>結果コード</summary>
    [JsonPropertyName("resultcode")] public string ResultCode { get; set; }
}
