/*
 * Tests how AppStateModel.UpdateAppConfigAsync, reached through
 * AppTestEnvironment.LoadAppConfigAsync, picks the version entry matching the app's version 1.0.0,
 * and how MemberAuthStateModel chooses an approval entry. Each test builds its own environment and
 * serves the config from it. It then reads the process-wide API preferences, the thrown
 * AppException or the auth state. Process-wide state is cleared afterwards so the next test starts
 * empty.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

/// <summary>
/// The API clients, the app config and the business date are process-wide, so these run with the
/// library's client tests, one at a time.
/// </summary>
[Collection("KzemiApi")]
public class AppStateModelTests
{
    /// <summary>
    /// With current 1.0.0 the current entry is chosen. With current 2.0.0 and review 1.0.0 the
    /// review entry is chosen. The picked name is what LoadAppConfigAsync writes into that entry's
    /// api url path and api key.
    /// </summary>
    [Theory]
    [InlineData("1.0.0", "1.0.0", "current")]
    [InlineData("2.0.0", "1.0.0", "review")]
    public async Task UpdateAppConfig_TakesTheEntryForThisVersion_AndPointsTheApisAtIt(string currentVersion, string reviewVersion, string picked)
    {
        using var environment = new AppTestEnvironment();

        await environment.LoadAppConfigAsync(currentVersion, reviewVersion);

        // The Aws URL comes from the entry's api.url and the StudyCast key from
        // study_cast.api_key. The Auth URL is BaseUrl in both entries, so it does not reveal which
        // one was picked.
        Assert.Equal(environment.BaseUrl + "/" + picked, KzemiApi.Aws.Preference.BaseUrl);
        Assert.Equal("key-" + picked, KzemiApi.StudyCast.Preference.ApiKey);
        Assert.Equal(environment.BaseUrl, KzemiApi.Auth.Preference.BaseUrl);
        // 業務日はサーバ日時
        Assert.Equal(new DateTime(2030, 1, 15), AppStateModel.Instance.BizDate.Date);
    }

    /// <summary>
    /// Neither 2.0.0 nor 0.9.0 equals the app version 1.0.0, so loading fails with an update
    /// request and the version is marked unavailable.
    /// </summary>
    [Fact]
    public async Task UpdateAppConfig_WithNoEntryForThisVersion_AsksForAnUpdate()
    {
        using var environment = new AppTestEnvironment();

        var error = await Assert.ThrowsAsync<AppException>(() => environment.LoadAppConfigAsync("2.0.0", "0.9.0"));

        Assert.Equal("update_app", error.NextOperation);
        Assert.False(AppConfigManager.Instance.IsAppVersionAvailable);
    }

    [Fact]
    public async Task UpdateAppConfig_InsideTheMaintenanceWindowOfTheServerDate_SendsBackToTheSplash()
    {
        using var environment = new AppTestEnvironment();
        // The leading comma matters: LoadAppConfigAsync appends this text inside each version
        // entry just before its closing brace. The window 09:00 to 11:00 contains the served
        // server time 2030-01-15 10:00.
        const string maintenance = """
            ,"maintenance":{"status":"1","from":"2030-01-15 09:00:00","to":"2030-01-15 11:00:00","message":"ただいまメンテナンス中です。"}
            """;

        var error = await Assert.ThrowsAsync<AppException>(() => environment.LoadAppConfigAsync(extra: maintenance));

        Assert.Equal("reboot", error.NextOperation);
        Assert.Equal("ただいまメンテナンス中です。", error.DialogInfo.Message);
    }

    [Fact]
    public async Task CheckApproval_TakesTheFirstEntryInItsDateWindowThatTheApprovalUrlAccepts()
    {
        // L1 is inside the 2030 window but its URL is refused. L2 has an accepted URL but its 2029
        // window excludes the server date. L3 is the first entry passing both checks.
        using var environment = new AppTestEnvironment();
        // 承認URLは SSO を経由して開かれ、next が /approve/ok のときだけ受け付ける
        environment.Routes["/appapi/onetimekey"] = _ => """{"result":"OK","resultcode":"ONETIME0000","onetimeid":"otk"}""";
        // Returning null makes the test server answer 403, which is how a URL is refused.
        environment.Routes["/appsso/sso"] = request => request.QueryString["next"].EndsWith("/approve/ok") ? "ok" : null;
        string Entry(string path, string line, string year) =>
            $$"""{"url":"{{environment.BaseUrl}}{{path}}","line":"{{line}}","grade":"G-{{line}}","from":"{{year}}/01/01 00:00:00","to":"{{year}}/12/31 23:59:59"}""";
        var approval = $""","approval":[{Entry("/approve/ng", "L1", "2030")},{Entry("/approve/ok", "L2", "2029")},{Entry("/approve/ok", "L3", "2030")}]""";
        await environment.LoadAppConfigAsync(extra: approval);
        // The auth client gets a member session before the approval check runs.
        KzemiApi.Auth.RestoreSession("member01", "session", "auth");

        var approved = await MemberAuthStateModel.Instance.CheckApprovalAsync();

        Assert.True(approved);
        Assert.Equal(("L3", "G-L3"), (MemberAuthStateModel.Instance.Line, MemberAuthStateModel.Instance.Grade));
        // Line and grade live on a shared instance, so they are cleared for later tests.
        MemberAuthStateModel.Instance.Clear();
    }
}
