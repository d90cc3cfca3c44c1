namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Definitions;

/// <summary>
/// 認証API Definition
/// </summary>
public static class AuthApiDefinition
{
    /// <summary>認証API Path</summary>
    public const string LOGIN_API_PATH = "/appapi/authapi";

    /// <summary>セッション情報更新API Path</summary>
    public const string UPDATE_SESSION_API_PATH = "/appapi/update";

    /// <summary>ワンタイムキー取得API Path</summary>
    public const string ONETIME_KEY_API_PATH = "/appapi/onetimekey";

    /// <summary>ログアウトAPI Path</summary>
    public const string LOGOUT_API_PATH = "/appapi/logout";

    /// <summary>SSO API Path</summary>
    public const string SSO_API_PATH = "/appsso/sso";

    /// <summary>SSO_API ワンタイムID Param</summary>
    public const string SSO_API_PARAM_ONETIME_ID = "onetimeid";

    /// <summary>SSO_API アプリケーションID Param</summary>
    public const string SSO_API_PARAM_APP_ID = "app_id";

    /// <summary>SSO_API NextURL Param</summary>
    public const string SSO_API_PARAM_NEXT_URL = "next";
}
