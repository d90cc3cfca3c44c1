/*
 * Drives one shared JobApp through the launch path in sequence: refused and unapproved logins,
 * refusing then agreeing to the terms, choosing a university, opening a link, logging out and
 * relaunching from a notification. Each J-numbered test begins on the screen and with the stored
 * state that the previous one left. J2 expects the terms page that J1 reached, and J5 reads the
 * session that J4 still holds. Server sessions are read from auth.json in the server state folder,
 * and the device's saved login from secure_storage.json. That lets the assertions compare what the
 * server keeps with what the app kept.
 */
using System.Text.Json.Nodes;
using jp.co.zenvilia.JukenKisoApp.Models;
using Xunit;

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// 起動・ログイン・規約・志望校設定・起動リンク・ログアウト・通知からの自動ログイン
/// </summary>
public class LaunchTests : IClassFixture<JobApp>
{
    /// <summary>
    /// The class fixture is created once and shared by every test here, which is why screen and
    /// session state carry over from one test to the next.
    /// </summary>
    private readonly JobApp app;

    public LaunchTests(JobApp app) => this.app = app;

    [Fact]
    public void J1_LoginRefusedThenApprovedMemberReachesTerms()
    {
        // 誤ったパスワード: ログイン画面の onError がエラーを握りつぶし、パスワードだけを消す
        app.Login(JobApp.Member, "wrong0001");
        Assert.Contains("== LoginPage", app.Screen);
        Assert.Contains("[2] 入力 \"\"", app.Screen);
        // Sessions() is empty both when auth.json is absent and when it has no sessions, so this
        // holds only if the wrong password created no server session.
        Assert.Empty(Sessions());

        // 承認されていない会員: 認証は通り (セッションを保存する) が、承認チェックで止まる
        app.Login();
        Assert.Contains("== LoginPage", app.Screen);
        Assert.Contains("[2] 入力 \"\"", app.Screen);
        // The session id the app saved while being refused is still listed by the server, showing
        // that authentication finished before the approval check stopped the login.
        Assert.Contains((string)SavedLogin()["session_id"], Sessions());

        app.Approve();
        app.Login();
        Assert.Contains("== TermsOfUseAgreePage", app.Screen);
        // 新しいセッション (承認で止まったときのセッションは、アプリが終えないままサーバーに残る)
        Assert.Equal(2, Sessions().Count);
    }

    [Fact]
    public void J2_RefusingTermsLogsOutThenAgreeingOpensUserSetting()
    {
        while (app.Screen.Contains("[js]")) app.Do("");
        // The session id is captured before refusing, so the next checks can show that the refusal
        // removed it from the server and cleared it on the device.
        var session = (string)SavedLogin()["session_id"];
        app.Tap("[同意しない]");
        Assert.Contains("== LoginPage", app.Screen);
        Assert.DoesNotContain(session, Sessions());
        Assert.Null(SavedLogin()["session_id"]);

        app.Login();
        while (app.Screen.Contains("[js]")) app.Do("");
        app.Tap("[同意する]");
        Assert.Contains("== UserSettingPage", app.Screen);
    }

    [Fact]
    public void J3_SetUniversityStoresUserInfoAndOpensHome()
    {
        // The settings are read back from the server state through Stored(), so these checks show
        // that the choice reached the server and not only the screen.
        app.SetUniversity();
        Assert.Contains("== HomeRootPage", app.Screen);
        Assert.Contains("東都大", app.Screen);
        var settings = app.Stored()["settings"];
        Assert.Equal("東都大", (string)settings["univInfo"]["univShortName"]);
        Assert.Equal("法", (string)settings["univInfo"]["gakubuShortName"]);
        Assert.Equal("1", (string)settings["univCourseCd"]);
        Assert.Equal("1", (string)settings["bunriCd"]);
    }

    [Fact]
    public void J4_LinkWhileRunningOpensUnitList()
    {
        // 起動中のリンク: スプラッシュからやり直し、単元選択タブで講座の単元一覧を開く
        app.Do("link jp.co.zenvilia.jukenkisoapp://open?subjectCd=E&courseCd=E1");
        Assert.Contains("== UnitSelectPage", app.Screen);
        Assert.Contains("英語 基礎", app.Screen);
        Assert.Contains("時制", app.Screen);
        // Going back from the unit list lands on the unit-select root, so the link opened the page
        // inside that tab's stack.
        Assert.Contains("== UnitSelectRootPage", app.Do("back"));
    }

    [Fact]
    public void J5_LogoutFromSettingsEndsSessionAndSendsLogs()
    {
        // This depends on the session still held after J4. Logging out takes the settings tab, the
        // menu item and then the confirmation choice, in that order.
        var session = (string)SavedLogin()["session_id"];
        app.Do("tab 4");
        app.Tap("ログアウト");
        app.Do("ログアウト");
        Assert.Contains("== LoginPage", app.Screen);
        Assert.DoesNotContain(session, Sessions());
        Assert.Null(SavedLogin()["session_id"]);

        // リンクからの自動ログインの記録 (起動元とパラメータ) が、ログアウト前に送られている
        var autoLogin = app.Stored()["logs"].AsArray().Single(l => (string)l["screen_id"] == "JK001");
        Assert.Equal("url_scheme", (string)autoLogin["referer"]);
        Assert.Contains("course_cd=E1", (string)autoLogin["tags"]);
    }

    [Fact]
    public void J6_RelaunchFromNotificationWithSavedLoginGoesStraightToHome()
    {
        app.Login();
        // When login ends with an external browser open, resume brings the app back so that home
        // is on screen.
        if (app.Screen.Contains("[browser]")) app.Do("resume");
        Assert.Contains("== HomeRootPage", app.Screen);
        var saved = SavedLogin();

        // ログイン画面を飛ばせるのは保存済みのログインだけ (メモリ上のセッションは Relaunch が消す)
        var screen = app.Relaunch(() => JukenKisoApp.Host.Program.OnCreate(null, notification: true));

        // 規約の既読 (端末のユーザー設定) と志望校 (サーバー) も読み直して、ホームへ直行する
        Assert.Contains("== HomeRootPage \"ホーム\" ==  (戻る先: SplashPage)\n", screen);
        // 自動ログインの記録は起動元が通知 (ログの送信はタイマーの次の刻みを待たずに行う)
        app.Host.Loop.Invoke(() => LogModel.Instance.SendRemainingLogAsync()).GetAwaiter().GetResult();
        Assert.Contains(app.Stored()["logs"].AsArray(), l => (string)l["screen_id"] == "JK001" && (string)l["referer"] == "notification");
        // スプラッシュが保存済みのセッションを更新して保存し直した
        Assert.Equal((string)saved["session_id"], (string)SavedLogin()["session_id"]);
        // The session id is the same but the auth id is new, so the splash updated the saved
        // session instead of logging in again.
        Assert.NotEqual((string)saved["auth_id"], (string)SavedLogin()["auth_id"]);
    }

    /// <summary>サーバーにある認証セッションのID</summary>
    private List<string> Sessions()
    {
        // Returns the keys of the sessions object in the server's auth.json. A missing file means
        // no session exists yet and gives an empty list.
        var file = Path.Combine(app.StateDir, "auth.json");
        return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file))["sessions"].AsObject().Select(s => s.Key).ToList() : [];
    }

    /// <summary>アプリが保存した自動ログインの情報 (SecureStorage)</summary>
    private JsonNode SavedLogin()
    {
        // An absent file gives an empty JsonObject, so ["session_id"] yields null instead of
        // throwing, and callers can assert null without checking for the file.
        var file = Path.Combine(app.Host.DataDirectory, "secure_storage.json");
        return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) : new JsonObject();
    }
}
