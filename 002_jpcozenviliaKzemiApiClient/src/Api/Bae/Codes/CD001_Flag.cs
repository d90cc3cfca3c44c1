namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

/// <summary>
/// フラグを判定するコード（CD001）
/// </summary>
public static class CD001_Flag
{
    /// <summary>未該当</summary>
    public const string FALSE = "0";
    /// <summary>該当する</summary>
    public const string TRUE = "1";
}
