namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

/// <summary>
/// アプリ内連携セッション情報Secure属性コード
/// </summary>
public static class AuthApiResponseSessionSecure
{
    /// <summary>暗号化されている</summary>
    public const string TRUE = "true";

    /// <summary>暗号化されていない</summary>
    public const string FALSE = "false";
}
