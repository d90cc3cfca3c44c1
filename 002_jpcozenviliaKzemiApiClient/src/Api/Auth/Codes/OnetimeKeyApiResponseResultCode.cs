namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

/// <summary>
/// ワンタイムキー取得apiのresultcode
/// </summary>
public static class OnetimeKeyApiResponseResultCode
{
    /// <summary>成功</summary>
    public const string ONETIME_0000 = "ONETIME0000";

    /// <summary>セッションID認証エラー</summary>
    public const string ONETIME_0001 = "ONETIME0001";

    /// <summary>認証ID照合エラー</summary>
    public const string ONETIME_0002 = "ONETIME0002";

    /// <summary>認証ID満了エラー</summary>
    public const string ONETIME_0003 = "ONETIME0003";

    /// <summary>必須項目エラー</summary>
    public const string ONETIME_1011 = "ONETIME1011";

    /// <summary>桁数特定エラー</summary>
    public const string ONETIME_1012 = "ONETIME1012";

    /// <summary>型エラー</summary>
    public const string ONETIME_1013 = "ONETIME1013";

    /// <summary>データベースアクセスエラー</summary>
    public const string ONETIME_1021 = "ONETIME1021";

    /// <summary>システムエラー</summary>
    public const string ONETIME_1100 = "ONETIME1100";
}
