namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Codes;

/// <summary>
/// 大学コード検索APIのmodeコード
/// </summary>
public static class ExamSearchUnivApiRequestMode
{
    /// <summary>完全一致</summary>
    public const string EXACT_MATCH = "1";

    /// <summary>部分一致</summary>
    public const string PARTIAL_MATCH = "2";
}
