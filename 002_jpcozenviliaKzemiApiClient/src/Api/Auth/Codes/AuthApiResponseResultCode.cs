/*
 * Result codes returned by the login API; AuthApiResponseValidator switches on these and throws an
 * AppException for each failure code.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

/// <summary>
/// AUTH0000 has no case in the validator, so a successful response passes through without an
/// exception.
/// </summary>
public static class AuthApiResponseResultCode
{
    /// <summary>認証成功</summary>
    public const string AUTH_0000 = "AUTH0000";

    /// <summary>入力内容に誤りがあります</summary>
    public const string AUTH_0001 = "AUTH0001";

    /// <summary>アカウントがロックされています</summary>
    public const string AUTH_0002 = "AUTH0002";

    /// <summary>必須項目エラー</summary>
    public const string AUTH_1011 = "AUTH1011";

    /// <summary>桁数特定エラー</summary>
    public const string AUTH_1012 = "AUTH1012";

    /// <summary>型エラー</summary>
    public const string AUTH_1013 = "AUTH1013";

    /// <summary>データベースアクセスエラー</summary>
    public const string AUTH_1021 = "AUTH1021";

    /// <summary>システムエラー</summary>
    public const string AUTH_1100 = "AUTH1100";
}
