using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;

/// <summary>
/// 認証APIのリクエストモデル
/// </summary>
public class AuthApiRequest : AuthApiRequestBase
{
    /// <summary>ユーザー名</summary>
    [JsonPropertyName("user_name")]
    [JsonRequired]
    public string UserName { get; set; }

    /// <summary>パスワード</summary>
    [JsonPropertyName("user_password")]
    [JsonRequired]
    public string UserPassword { get; set; }

    /// <summary>サービスコード</summary>
    [JsonPropertyName("service_code")] public string ServiceCode { get; set; }

    /// <summary>セッション作成フラグ</summary>
    [JsonPropertyName("create_session")] public string CreateSession { get; set; }
}
