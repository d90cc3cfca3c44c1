using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;

/// <summary>
/// セッション情報更新の結果モデル
/// </summary>
public class UpdateApiResponse : AuthApiResponseBase
{
    /// <summary>ユーザーID</summary>
    [JsonPropertyName("userid")] public string UserId { get; set; }

    /// <summary>アプリ内連携セッション情報</summary>
    [JsonPropertyName("session")] public IList<AuthApiResponseSession> Session { get; set; }

    /// <summary>認証ID</summary>
    [JsonPropertyName("authid")] public string AuthId { get; set; }
}
