namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

/// <summary>
/// 訂正コード（CD111）
/// </summary>
public static class CD111_Correction
{
    /// <summary>訂正無し</summary>
    public const string NOMARK = "0";

    /// <summary>済</summary>
    public const string CORRECT = "1";

    /// <summary>要訂正</summary>
    public const string WRONG = "2";
}
