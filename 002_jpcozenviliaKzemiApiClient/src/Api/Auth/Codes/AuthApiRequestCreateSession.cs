namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

/// <summary>
/// AuthApiリクエストのCreateSessionパラメータコード
/// </summary>
public static class AuthApiRequestCreateSession
{
    /// <summary>セッション作成フラグON</summary>
    public const string ON = "ON";

    /// <summary>セッション作成フラグOFF</summary>
    public const string OFF = "OFF";
}
