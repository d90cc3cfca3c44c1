using System;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;

/// <summary>
/// SSO API結果モデル（認証完了画面から戻る際に中継サーバから送信されるパラメータ）
/// </summary>
[Obsolete("使用しない")]
public class SsoApiRequest : AuthApiRequestBase
{
    /// <summary>ワンタイムID</summary>
    [JsonPropertyName("onetimeid")] public string OnetimeId { get; set; }

    /// <summary>認証ID</summary>
    [JsonPropertyName("authid")] public string AuthId { get; set; }

    /// <summary>次のURL</summary>
    [JsonPropertyName("next")] public string Next { get; set; }
}
