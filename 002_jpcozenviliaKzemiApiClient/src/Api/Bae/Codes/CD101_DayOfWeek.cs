namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

/// <summary>
/// 曜日コード（CD101）
/// </summary>
public static class CD101_DayOfWeek
{
      /// <summary>日</summary>
    public const string SUN = "1";

    /// <summary>月</summary>
    public const string MON = "2";

    /// <summary>火</summary>
    public const string TUE = "3";

    /// <summary>水</summary>
    public const string WED = "4";

    /// <summary>木</summary>
    public const string THU = "5";

    /// <summary>金</summary>
    public const string FRI = "6";

    /// <summary>土</summary>
    public const string SAT = "7";
}
