/*
 * Walks a shared JobApp through the records tab, the settings menu and the web pages it opens, the
 * StudyCast link switch, the debug page, and the logging of background and foreground. J1 logs in,
 * and later tests start on the screens the earlier ones left. A static HttpClient that does not
 * follow redirects posts to the stub server and follows redirect chains one hop at a time, so each
 * step a browser would take can be checked.
 */
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using jp.co.zenvilia.JukenKisoApp.Views.Drawable;
using jp.co.zenvilia.KzemiApiClient.Api;
using Xunit;

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// きろく・設定メニューと Web ページ・StudyCast 連携・デバッグ機能・操作ログの送信
/// </summary>
public class SettingsTests : IClassFixture<JobApp>
{
    /// <summary>
    /// With automatic redirects off, Open can record every hop and J3 can read the return link from
    /// the Location header.
    /// </summary>
    private static readonly HttpClient http = new(new HttpClientHandler { AllowAutoRedirect = false });
    private readonly JobApp app;

    public SettingsTests(JobApp app) => this.app = app;

    [Fact]
    public void J1_StudyDataShowsTheHistoryOfStoredResults()
    {
        app.LoginToHome();
        app.Do("tab 2");
        Assert.Contains("累計問題数\n0問", app.Screen);

        // be動詞の 2 問: 1 問目は正解でクリア (90 秒)、2 問目は不正解 (60 秒)
        var body = new
        {
            memberId = KzemiApi.Aws.EncryptedMemberId, subjectCd = "E", courseCd = "E1", unitCd = "E1001", subunitCd = "E1001001",
            questions = new[]
            {
                new { questionCd = "E100100101", result = 1, timeUpFlg = 0, anxietyFlg = 0, clearFlg = 1, workingTime = 90 },
                new { questionCd = "E100100102", result = 0, timeUpFlg = 0, anxietyFlg = 0, clearFlg = 0, workingTime = 60 },
            },
        };
        // Posting the two answers straight to the server records them without a lesson. Switching
        // to another tab and back makes the records page load them again.
        http.PostAsJsonAsync($"{app.ServerUrl}/juken/api/setSubunitResult", body).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        app.Do("tab 0");
        app.Do("tab 2");

        Assert.Contains("今日の問題数\n2問", app.Screen);
        Assert.Contains("累計クリア数\n1問", app.Screen);
        // 90 + 60 = 150 seconds of working time show as 2 minutes, so the partial minute is
        // dropped.
        Assert.Contains("累計学習時間\n0時間2分", app.Screen);
        var bars = app.Host.Loop.Invoke(() => app.Host.Screen.VisibleViews<DrawableVerticalBarGraph>().Single().RecentData.Select(d => d.DoneCount).ToList());
        // Seven daily bars are shown, and only the last one, today, has the 2 answers.
        Assert.Equal([0, 0, 0, 0, 0, 0, 2], bars);
    }

    [Fact]
    public void J2_SettingsMenuOpensEachWebPage()
    {
        app.Do("tab 4");
        // お知らせ・学習法は SSO、ご意見・ご要望は切替 URL の上に SSO で包まれ、たどり着く先が本来のページ
        Assert.Equal("/appsso/sso > /pages/notice_2.html", Open("お知らせ"));
        Assert.Equal("/appsso/sso > /pages/study_method.html?course=1&bunri=1", Open("学習法"));
        Assert.Equal("/pages/faq.html", Open("よくある質問"));
        Assert.Equal("/pages/electric_law.html", Open("電気通信事業法に基づく表示"));
        Assert.Equal("/pages/credit.html", Open("クレジット"));
        Assert.Equal("/appsso/sso > /switch > /pages/feedback.html", Open("ご意見・ご要望"));

        app.Tap("利用規約");
        while (app.Screen.Contains("[js]")) app.Do("");
        Assert.Contains("== WebViewPage \"利用規約\"", app.Screen);
        Assert.Contains($"WebView {app.ServerUrl}/rel/A/common/kiyaku/terms_of_use.html", app.Screen);
        app.Tap("[×]");
        Assert.Contains("== SettingRootPage", app.Screen);
    }

    [Fact]
    public void J3_StudyCastConnectsThroughTheReturnLinkAndDisconnects()
    {
        app.Tap("StudyCast連携");
        app.Do("toggle", "スイッチ OFF");
        // Turning the switch on opens the connect page in the external browser instead of changing
        // the switch directly.
        Assert.Contains($"[browser] External {app.ServerUrl}/studycast/connect", app.Screen);

        // StudyCast 側のログインの後、アプリのスキームで userKey を付けて戻ってくる
        var back = Get(new Uri($"{app.ServerUrl}/studycast/connect")).Headers.Location!.ToString();
        // Handing the app the redirect target as a link completes the connection, and the key
        // after userKey= is stored on the server.
        app.Do("link " + back);
        Assert.Contains("連携が完了しました", app.Screen);
        app.Do("OK");
        Assert.Contains("スイッチ ON", app.Screen);
        Assert.Equal(back.Split("userKey=")[1], (string)app.Stored()["studyCastKey"]);

        app.Do("toggle", "スイッチ ON");
        Assert.Contains("本当に解除しますか？", app.Screen);
        app.Do("解除する");
        Assert.Contains("連携を解除しました", app.Screen);
        app.Do("OK");
        Assert.Contains("スイッチ OFF", app.Screen);
        // Disconnecting stores an empty key instead of removing the field.
        Assert.Equal("", (string)app.Stored()["studyCastKey"]);
        app.Tap("[×]");
    }

    [Fact]
    public void J4_DebugPageClearsReadVersionsAndRebootsOnMaintenance()
    {
        app.Tap("デバッグ機能");
        Assert.Contains($"API URL {app.ServerUrl}\n", app.Screen);
        // Only the date and the T that follows it are checked, so the test does not depend on the
        // time of day.
        Assert.Contains($"業務日付 {DateTime.Now:yyyy-MM-dd}T", app.Screen);

        app.Tap("利用規約既読情報をクリア");
        Assert.Contains("利用規約既読情報をクリアしました。", app.Screen);
        app.Do("OK");
        app.Tap("お知らせ既読情報をクリア");
        app.Do("OK");

        // メンテナンスのお知らせの後はスプラッシュから出直し: 規約とお知らせがもう一度出る
        app.Tap("エラーハンドリングテスト");
        app.Do("メンテナンスエラー");
        Assert.Contains("[alert] メンテナンスのお知らせ", app.Screen);
        app.Do("閉じる");
        while (app.Screen.Contains("[js]")) app.Do("");
        Assert.Contains("== TermsOfUseAgreePage", app.Screen);
        app.Tap("[同意する]");
        // Because the read versions were cleared, agreeing shows the notice again, with its URL
        // escaped into the next parameter.
        Assert.Contains($"next={Uri.EscapeDataString(app.ServerUrl + "/pages/notice_2.html")}", app.Screen);
        app.Do("resume");
        Assert.Contains("== HomeRootPage", app.Screen);
    }

    [Fact]
    public void J5_BackgroundAndForegroundAreLoggedAndUploaded()
    {
        app.Do("tab 4");
        // Counts the server-side logs whose object matches the given state. The counts are taken
        // before sleep and resume so the test can check an increase of exactly one.
        int Logged(string state) => app.Stored()["logs"]!.AsArray().Count(l => (string)l!["object"] == state);
        int background = Logged("background"), foreground = Logged("foreground");

        app.Do("sleep");
        app.Do("resume");
        // 設定ページの復帰でアプリ設定を読み直すと、記録した操作ログを送る
        for (int i = 0; i < 50 && Logged("foreground") == foreground; i++) Thread.Sleep(100);
        Assert.Equal(background + 1, Logged("background"));
        Assert.Equal(foreground + 1, Logged("foreground"));
    }

    /// <summary>設定メニューの項目を押し、ブラウザーが開く URL をリダイレクトをたどって返し (パス、SSO の印 ssoid は除く)、アプリに戻る</summary>
    private string Open(string item)
    {
        // Taps the item and reads the URL after "[browser] SystemPreferred" on screen. It then
        // resumes the app and follows Location headers by hand, recording each path until a
        // response has no Location and must succeed.
        app.Tap(item);
        var url = new Uri(Regex.Match(app.Screen, @"\[browser\] SystemPreferred (\S+)").Groups[1].Value);
        app.Do("resume");
        var hops = new List<string>();
        HttpResponseMessage response;
        while ((response = Get(url)).Headers.Location != null)
        {
            hops.Add(url.AbsolutePath);
            // Relative Location values are resolved against the current URL.
            url = new Uri(url, response.Headers.Location);
        }
        response.EnsureSuccessStatusCode();
        // The final hop keeps its query but drops the ssoid parameter, so a result such as
        // study_method.html?course=1&bunri=1 compares the same on every run.
        hops.Add(Regex.Replace(url.PathAndQuery, @"[?&]ssoid=\w+", ""));
        return string.Join(" > ", hops);
    }

    private static HttpResponseMessage Get(Uri url) => http.GetAsync(url).GetAwaiter().GetResult();
}
