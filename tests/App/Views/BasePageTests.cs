/*
 * Tests how BasePage.TryInvoke reacts to an AppException whose next operation is "retry",
 * "update_session" or "login". Each test checks how many times the action ran, which alert titles
 * appeared and whether the navigation stack fell back to its root page. The constructor shows a
 * navigation page whose root is another BasePage and pushes the page under test, so the stack
 * holds two pages, and a stack of one means the app logged out to the splash. Invoke counts runs
 * in a field, so the action throws only on its first run unless always is set. The session tests
 * send auth traffic to an in-memory handler that records request paths.
 */
using System.Net;
using System.Text;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using Xunit;

namespace jp.co.zenvilia.Tests.App;

/// <summary>
/// BasePage.TryInvoke: 例外の次の操作（リトライ、セッション更新して 1 回だけ再実行、ログアウトしてスプラッシュへ）
/// </summary>
[Collection(ViewTestPlatform.Name)]
public class BasePageTests
{
    /// <summary>
    /// Base URL for the auth client; no socket is opened because the HttpClient registered for this
    /// URI uses the AuthServer handler.
    /// </summary>
    private const string AuthUrl = "http://127.0.0.1:5183";

    private readonly BaseNavigationPage navigation = new(new BasePage());
    private readonly BasePage page = new();
    /// <summary>
    /// Paths the fake auth server received; AuthServer locks the list while adding because requests
    /// may arrive on another thread.
    /// </summary>
    private readonly List<string> authRequests = new();
    /// <summary>
    /// Counts executions of the action across retries, so the assertions can compare it with the
    /// expected number of attempts.
    /// </summary>
    private int runs;

    public BasePageTests()
    {
        // スプラッシュの上に 1 枚積んだ状態
        ViewTestPlatform.Show(navigation);
        // PushAsync is not awaited; the WaitUntil below blocks until the test handler has finished
        // the navigation and the stack holds two pages.
        navigation.PushAsync(page);
        ViewTestPlatform.WaitUntil(() => navigation.Navigation.NavigationStack.Count == 2);
    }

    /// <summary>
    /// 1 回目（always なら毎回）だけ、指定の次の操作を持つ例外を投げる処理を実行し、終わるまで待つ
    /// </summary>
    private void Invoke(string nextOperation, bool always = false, bool showLoading = false)
    {
        // TryInvoke is not awaited; the WaitUntil on IsTryInvokeRunning blocks until the action,
        // the alert and any re-run have finished.
        page.TryInvoke(async () =>
        {
            // With always false, run 1 throws and run 2 returns normally, so a retry succeeds;
            // with always true every run throws.
            if (++runs == 1 || always)
            {
                throw new AppException("タイトル", "メッセージ", "リトライ", "閉じる", AppExceptionType.Warning, "AE01-0000-0001", nextOperation);
            }
        }, new TryInvokeOption(showLoading: showLoading));
        ViewTestPlatform.WaitUntil(() => !page.IsTryInvokeRunning);
    }

    [Theory]
    [InlineData(true, 2)]
    [InlineData(false, 1)]
    public void Retry_RunsAgainOnlyWhenAccepted(bool accept, int expectedRuns)
    {
        // The alert stub answers with this value: true runs the action again (2 runs), false stops
        // after the first run (1 run).
        ViewTestPlatform.AlertAnswer = accept;

        Invoke("retry");

        Assert.Equal(new[] { "タイトル" }, ViewTestPlatform.Alerts);
        Assert.Equal(expectedRuns, runs);
        // A retry never navigates, so the pushed page stays on top either way.
        Assert.Equal(2, navigation.Navigation.NavigationStack.Count);
    }

    [Fact]
    public void UpdateSession_RefreshesAndRetriesOnce_ThenLogsOutToSplash()
    {
        // 認証サーバーはセッション更新に成功を返す
        KzemiApi.Auth.Preference.BaseUrl = AuthUrl;
        KzemiApi.Auth.Preference.AppId = "test";
        KzemiApi.Auth.RestoreSession("member", "session", "auth");
        // Registers the fake handler for AuthUrl, overwriting any earlier client, so the session
        // update made by TryInvoke reaches AuthServer.
        HttpClientFactory.GetHttpClient(new Uri(AuthUrl), true, new AuthServer(authRequests));

        // always keeps the re-run failing too, which forces the path that gives up and logs out.
        Invoke("update_session", always: true);
        // The stack shrinking to one page marks the logout to the splash; counts are asserted only
        // after that point.
        ViewTestPlatform.WaitUntil(() => navigation.Navigation.NavigationStack.Count == 1);

        // 更新は 1 回だけ、再実行も失敗したのでダイアログを出してログアウト
        Assert.Equal(2, runs);
        // Exactly one update request shows that the second failure does not start another refresh.
        Assert.Equal(1, authRequests.Count(path => path == "/appapi/update"));
        Assert.Equal(new[] { "タイトル" }, ViewTestPlatform.Alerts);
        Assert.False(KzemiApi.Auth.HasSession);
    }

    [Theory]
    [InlineData("update_session")]
    [InlineData("login")]
    public void SessionErrorWithoutStoredLogin_ShowsDialogAndLogsOutToSplash(string nextOperation)
    {
        // 保存された認証情報が無いのでセッションは更新できない
        KzemiApi.Auth.ClearSession();
        // 読み込み中の表示 (UserDialogs) はコンソールに出る
        var console = Console.Out;
        // Console output is captured so the loading lines can be read; the finally block restores
        // the original writer even if a wait times out.
        var output = new StringWriter();
        Console.SetOut(output);

        try
        {
            // showLoading makes the loading indicator appear, so its later hide can be observed in
            // the captured output.
            Invoke(nextOperation, showLoading: true);
            ViewTestPlatform.WaitUntil(() => navigation.Navigation.NavigationStack.Count == 1);
            // ログアウトの後、読み込み中の表示は消える
            ViewTestPlatform.WaitUntil(() => output.ToString().Split('\n').Last(line => line.StartsWith("[Loading]")).TrimEnd() == "[Loading] (hide)");
        }
        finally
        {
            Console.SetOut(console);
        }

        // A single run: without stored credentials there is no refresh and no re-run before the
        // logout.
        Assert.Equal(1, runs);
        Assert.Equal(new[] { "タイトル" }, ViewTestPlatform.Alerts);
    }

    /// <summary>
    /// 認証サーバーの代わり: セッション更新は成功、それ以外は 500
    /// </summary>
    private sealed class AuthServer(List<string> requests) : HttpMessageHandler
    {
        /// <summary>
        /// Records every request path, then answers 500 for everything except /appapi/update.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri!.AbsolutePath;
            lock (requests)
            {
                requests.Add(path);
            }
            if (path != "/appapi/update")
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError));
            }
            // Success body for the update call, returning a new session and authid for the member
            // restored in the test.
            const string json = """{"result":"OK","resultcode":"UPDATE0000","userid":"member","session":[{"secure":"true","name":"s","id":"session2"}],"authid":"auth2"}""";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
        }
    }
}
