/*
 * Tests UserSettingModel's notice version and its user info loading. The notice version is picked
 * from the notice master served by the test environment. The user info test loads a response
 * without StudyCast fields and checks the university name and the StudyCast key.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

/// <summary>
/// ユーザー設定モデル: お知らせの版と、サーバーのユーザー情報の読み込み
/// </summary>
[Collection("KzemiApi")]
public class UserSettingModelTests
{
    /// <summary>
    /// The server date is 2030-01-15, so versions 9 and 10 have started and 11 has not. Versions
    /// compare as numbers, so 10 beats 9.
    /// </summary>
    [Fact]
    public async Task Notice_IsTheNewestVersionThatHasStarted()
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        // 版は数の大きい方が新しい（文字列なら "9" が "10" より後）
        environment.Routes["/master/notice/notice_config.json"] = _ => """
            {"notices":[{"version":"9","url":"a","from":"2025-01-01 00:00:00"},{"version":"10","url":"b","from":"2025-06-01 00:00:00"},
                        {"version":"11","url":"c","from":"2099-01-01 00:00:00"}]}
            """;

        // Only the notice master is loaded before NoticeVersion is read.
        await DataManagerLoader.LoadParallel(NoticeConfigManager.Instance);

        Assert.Equal("10", UserSettingModel.Instance.NoticeVersion);
    }

    [Fact]
    public async Task UserInfo_WithoutStudyCastInfo_Loads()
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        KzemiApi.Auth.RestoreSession("member01", "session", "auth");
        // Web などで保存され、StudyCast 連携の項目を持たない設定
        environment.Routes["/current/juken/api/getUserInfo"] = _ => """
            {"errorCd":"","settings":{"bunriCd":"1","univCourseCd":"1",
              "univInfo":{"univVer":"2026","univCd":"0001","univShortName":"東都大","gakubuCd":"01","gakubuShortName":"法"}}}
            """;

        await UserSettingModel.Instance.LoadUserInfoAsync();

        // The name equals univShortName alone, without the faculty short name.
        Assert.Equal("東都大", UserSettingModel.Instance.UnivSearchName);
        // With no StudyCast fields the key is an empty string, not null.
        Assert.Empty(StudyCastModel.Instance.UserKey);
        // The loaded user info lives on a shared instance and is cleared for later tests.
        UserInfoManager.Instance.Clear();
    }
}
