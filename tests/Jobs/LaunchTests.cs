using Xunit;

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// 起動・ログイン・規約・志望校設定
/// </summary>
public class LaunchTests : IClassFixture<JobApp>
{
    private readonly JobApp app;

    public LaunchTests(JobApp app) => this.app = app;

    [Fact]
    public void J1_LoginRefusedByApprovalThenAgreeAndSetUniversity()
    {
        Assert.Contains("== LoginPage", app.Screen);
        app.LoginToHome();
        Assert.Contains("== HomeRootPage", app.Screen);
    }
}
