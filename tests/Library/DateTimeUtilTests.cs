/*
 * Checks the exact-format date helpers: TryParseExact accepts only the given format, and
 * ParseExact returns the caller's fallback when parsing fails.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using Xunit;

namespace jp.co.zenvilia.Tests.Library;

public class DateTimeUtilTests
{
    [Fact]
    public void TryParseExact_ReadsTheServerFormat_AndRejectsOthers()
    {
        Assert.True(DateTimeUtil.TryParseExact("2026-04-01 09:30:00", "yyyy-MM-dd HH:mm:ss", out var date));
        Assert.Equal(new DateTime(2026, 4, 1, 9, 30, 0), date);

        Assert.False(DateTimeUtil.TryParseExact("2026/04/01", "yyyy-MM-dd HH:mm:ss", out _));
        // Null input makes TryParseExact return false instead of throwing.
        Assert.False(DateTimeUtil.TryParseExact(null, "yyyy-MM-dd HH:mm:ss", out _));
    }

    [Fact]
    public void ParseExact_FallsBackToTheDefault()
    {
        var fallback = new DateTime(2000, 1, 1);

        Assert.Equal(new DateTime(2026, 4, 1), DateTimeUtil.ParseExact("2026-04-01", "yyyy-MM-dd", fallback));
        // Text that cannot be parsed returns the fallback instead of throwing.
        Assert.Equal(fallback, DateTimeUtil.ParseExact("not a date", "yyyy-MM-dd", fallback));
    }
}
