/*
 * Result codes returned by the logout API, matched by EnsureLogoutApiResponseValidity.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

/// <summary>
/// Unlike the update and one-time key code sets, logout has no 0002 or 0003 code, only the session
/// ID error and the shared 1011 to 1100 errors.
/// </summary>
public static class LogoutApiResponseResultCode
{
    /// <summary>成功</summary>
    public const string LOGOUT_0000 = "LOGOUT0000";

    /// <summary>セッションID認証エラー</summary>
    public const string LOGOUT_0001 = "LOGOUT0001";

    /// <summary>必須項目エラー</summary>
    public const string LOGOUT_1011 = "LOGOUT1011";

    /// <summary>桁数特定エラー</summary>
    public const string LOGOUT_1012 = "LOGOUT1012";

    /// <summary>型エラー</summary>
    public const string LOGOUT_1013 = "LOGOUT1013";

    /// <summary>データベースアクセスエラー</summary>
    public const string LOGOUT_1021 = "LOGOUT1021";

    /// <summary>システムエラー</summary>
    public const string LOGOUT_1100 = "LOGOUT1100";
}
