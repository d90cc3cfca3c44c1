namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;

/// <summary>
/// Updateのresultcode
/// </summary>
public static class UpdateApiResponseResultCode
{
    /// <summary>成功</summary>
    public const string UPDATE_0000 = "UPDATE0000";

    /// <summary>セッションID認証エラー</summary>
    public const string UPDATE_0001 = "UPDATE0001";

    /// <summary>認証ID照合エラー</summary>
    public const string UPDATE_0002 = "UPDATE0002";

    /// <summary>認証ID満了エラー</summary>
    public const string UPDATE_0003 = "UPDATE0003";

    /// <summary>必須項目エラー</summary>
    public const string UPDATE_1011 = "UPDATE1011";

    /// <summary>桁数特定エラー</summary>
    public const string UPDATE_1012 = "UPDATE1012";

    /// <summary>型エラー</summary>
    public const string UPDATE_1013 = "UPDATE1013";

    /// <summary>データベースアクセスエラー</summary>
    public const string UPDATE_1021 = "UPDATE1021";

    /// <summary>システムエラー</summary>
    public const string UPDATE_1100 = "UPDATE1100";
}
