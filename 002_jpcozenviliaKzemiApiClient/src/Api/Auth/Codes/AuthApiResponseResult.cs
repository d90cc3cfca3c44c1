/*
 * The three values the result field of an auth API response can carry, as plain strings.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

public static class AuthApiResponseResult
{
    /// <summary>成功</summary>
    public const string OK = "OK";

    /// <summary>認証エラー</summary>
    public const string NG = "NG";

    /// <summary>システムエラー</summary>
    public const string ERROR = "ERROR";
}
