/*
 * Tests that the process-wide AppLauncherModel instance recognizes app launch URLs and reads query
 * parameters from the recorded launch referer. The first test only classifies URLs. The second
 * test feeds several referers into the same instance in turn. Each SetLaunchReferer call replaces
 * the parameters the previous one left, which is why userKey is gone after the second URL.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

[Collection("KzemiApi")]
public class AppLauncherModelTests
{
    /// <summary>
    /// Only the custom scheme and the boot page under /op/juken-kiso/ on the app-links host count
    /// as launch URLs; the same path on another host, another page on that host, and null are all
    /// rejected.
    /// </summary>
    [Theory]
    [InlineData("jp.co.zenvilia.jukenkisoapp://boot?subjectCd=E", true)]
    [InlineData("https://app-links.example/op/juken-kiso/boot.html?p=1", true)]
    [InlineData("https://app-links.example/other.html", false)]
    [InlineData("https://example.com/op/juken-kiso/boot.html", false)]
    [InlineData(null, false)]
    public void IsAppLaunchUrl_AcceptsTheSchemeAndTheAppLinkPageOnly(string url, bool expected)
    {
        Assert.Equal(expected, AppLauncherModel.Instance.IsAppLaunchUrl(url));
    }

    [Fact]
    public void LaunchUrl_ParamsChooseTheUnitListOrTheSubunitList()
    {
        var launcher = AppLauncherModel.Instance;
        // The instance is shared across tests, so its launch state is reset before any referer is
        // set.
        launcher.SetLaunchState(AppLauncherModel.LaunchState.None);

        // Only subject and course are given here, which selects the unit list.
        launcher.SetLaunchReferer("url_scheme", "jp.co.zenvilia.jukenkisoapp://boot?subjectCd=E&courseCd=E1&userKey=a%2Bb%3D");
        Assert.True(launcher.HasUnitListLaunchParams(out var subjectCd, out var courseCd));
        Assert.Equal(("E", "E1"), (subjectCd, courseCd));
        Assert.True(launcher.TryGetParam("userKey", out var userKey));
        // The value comes back percent-decoded, so a%2Bb%3D becomes a+b=.
        Assert.Equal("a+b=", userKey);

        // 単元まで指定されると小単元一覧、小単元まで指定されるとどちらでもない（ホームが演習を開く）
        launcher.SetLaunchReferer("url_scheme", "https://app-links.example/op/juken-kiso/boot.html?subjectCd=E&courseCd=E1&unitCd=E1001");
        Assert.False(launcher.HasUnitListLaunchParams(out _, out _));
        Assert.True(launcher.HasSubunitListLaunchParams(out _, out _, out var unitCd));
        Assert.Equal("E1001", unitCd);
        Assert.False(launcher.TryGetParam("userKey", out _));

        // A referer with no URL still records its name but yields no launch parameters.
        launcher.SetLaunchReferer("notification", null);
        Assert.Equal("notification", launcher.Referer);
        Assert.False(launcher.HasSubunitListLaunchParams(out _, out _, out _));
    }
}
