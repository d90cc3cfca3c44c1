/*
 * Checks the private LogModel.CanPoolLogRecord through reflection with tag strings of
 * space-separated key=value pairs. An empty value is accepted. A token without "=", a second "="
 * in one pair, and eleven pairs are each rejected.
 */
using System.Reflection;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

public class LogModelTests
{
    [Theory]
    [InlineData("unit_cd=E1001 nigate=", true)]
    [InlineData("answer=a b", false)]
    [InlineData("k=v=w", false)]
    [InlineData("a=1 b=2 c=3 d=4 e=5 f=6 g=7 h=8 i=9 j=10 k=11", false)]
    public void UsageLog_IsPooledOnlyWithWellFormedTags(string tags, bool pooled)
    {
        // The method is non-public, so it is found and invoked by name on the shared instance.
        var canPool = typeof(LogModel).GetMethod("CanPoolLogRecord", BindingFlags.NonPublic | BindingFlags.Instance);
        var record = new LogRecord { UserKey = "member01", Line = "L1", ScreenId = "JK203", Action = "DISP", Tags = tags };

        Assert.Equal(pooled, canPool.Invoke(LogModel.Instance, [record]));
    }
}
