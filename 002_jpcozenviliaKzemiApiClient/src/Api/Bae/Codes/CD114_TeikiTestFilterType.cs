/*
 * Filter type for regular tests: 1 filters by date, 2 by number of times.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

public static class CD114_TeikiTestFilterType
{
    /// <summary>期日で絞り込む</summary>
    public const string DATE = "1";

    /// <summary>回数で絞り込む</summary>
    public const string TIMES = "2";
}
