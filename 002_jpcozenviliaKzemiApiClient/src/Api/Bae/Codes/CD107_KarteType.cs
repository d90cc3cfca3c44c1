namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

/// <summary>
///  カルテ種別コード（CD107）
/// </summary>
public static class CD107_KarteType
{
    /// <summary>通常講座のカルテ</summary>
    public const string NORMAL = "1";

    /// <summary>講座マネジメントの受講カルテ</summary>
    public const string EXAM = "2";
}
