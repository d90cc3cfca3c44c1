/*
 * Provides the shared fixture for job tests. It starts the stub server on a free local port with a
 * new state folder, resets static app state left by any earlier fixture, and starts the host app
 * against that server. Tests drive the app with text commands through Do, which keeps the rendered
 * screen in Screen; Number turns visible text into the line number commands need, and Login,
 * LoginToHome, SetUniversity and Relaunch chain these commands. The assembly attributes disable
 * parallel runs and order the tests in each class by name through ByNameOrderer, so one class can
 * act as a single continuing session. Stored reads the member state file the stub server writes.
 */
using System.Reflection;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using jp.co.zenvilia.JukenKisoApp.Host;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Microsoft.AspNetCore.Builder;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// アプリ・モデルは静的な単一インスタンスを共有するため、テストは 1 つずつ流す。クラス内は名前の順。
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("jp.co.zenvilia.Tests.Jobs.ByNameOrderer", "JukenKisoApp.Tests")]

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// ジョブテストの土台: サーバー代役を新しい状態フォルダーで立て、ホスト (stubs/Host) と同じ起動でアプリを
/// 動かす。画面はホストの文字の画面、操作はホストのコマンド。前のアプリは、アプリ自身のログアウトで片付ける。
/// </summary>
public sealed class JobApp : IDisposable
{
    /// <summary>
    /// Default member used by Approve and Login.
    /// </summary>
    public const string Member = "jk0001";
    public const string Password = "pass0001";

    private readonly WebApplication server;

    public string ServerUrl { get; }
    public string StateDir { get; }
    public HostPlatform Host { get; private set; }

    /// <summary>最後の画面</summary>
    public string Screen { get; private set; }

    public JobApp()
    {
        StateDir = Directory.CreateTempSubdirectory("jobs-state").FullName;
        // Port 0 lets the server pick any free port; the real URL is read back once it has
        // started.
        server = jp.co.zenvilia.JukenKisoApp.Stubs.Server.Program.Create(["--urls", "http://127.0.0.1:0", "--state", StateDir]);
        server.StartAsync().GetAwaiter().GetResult();
        // The first bound URL serves as the base for the app and for direct test requests.
        ServerUrl = server.Urls.First();
        // 前のテスト (のアプリ) が残した会員の状態はアプリ自身のログアウトで消し、読み込み済みのデータと
        // 127.0.0.1 の共有 HttpClient も戻す (新しいプロセスには無いもの)
        HttpClientFactory.GetHttpClient(new Uri(ServerUrl), forceOverwrite: true);
        // Clears the loaded data managers so data from an earlier fixture's member is not reused.
        DataManagerLoader.ClearAll();
        // If a host from an earlier fixture is still running, the logout is run through its loop;
        // otherwise it is awaited directly.
        if (HostPlatform.Instance != null)
        {
            HostPlatform.Instance.Loop.Invoke(() => MemberAuthStateModel.Instance.LogoutAsync()).GetAwaiter().GetResult();
        }
        else
        {
            MemberAuthStateModel.Instance.LogoutAsync().GetAwaiter().GetResult();
        }
        // Every fixture gets its own new data folder, so the app starts as on a fresh device.
        Host = JukenKisoApp.Host.Program.Start(Directory.CreateTempSubdirectory("jobs-data").FullName, new Uri(ServerUrl));
        // Render captures the initial screen without running a command.
        Screen = Host.Screen.Render();
    }

    /// <summary>コマンドを 1 行実行し、画面を返す (返答待ちならその答え)</summary>
    public string Do(string line) => Screen = Host.Screen.Execute(line);

    /// <summary>text を含む番号付きの行を操作する (tap / toggle / type N 文字 など)</summary>
    public string Do(string command, string text, string arg = null)
    {
        // Builds "command N" or "command N arg"; for example, Do("type", "大学名を入力", "東都") becomes
        // "type N 東都", where N is the number found for that text.
        return Do($"{command} {Number(text)}{(arg == null ? "" : " " + arg)}");
    }

    /// <summary>text を含む行の番号 (番号の無い行なら、それを包む上の番号付きの行)</summary>
    public int Number(string text)
    {
        // Finds the first line that contains the text, then walks upward to the nearest line
        // starting with a bracketed number and returns that number.
        var lines = Screen.Split('\n');
        int i = Array.FindIndex(lines, l => l.Contains(text));
        // Fails with the whole screen when no line contains the text.
        Assert.True(i >= 0, $"「{text}」が画面にない:\n{Screen}");
        for (; i >= 0; i--)
        {
            var match = Regex.Match(lines[i], @"^\s*\[(\d+)\]");
            if (match.Success) return int.Parse(match.Groups[1].Value);
        }
        // Reached only when neither the matching line nor any line above it carries a number.
        throw new XunitException($"「{text}」は押せない:\n{Screen}");
    }

    public string Tap(string text) => Do("tap", text);

    /// <summary>テスト専用の承認 (サーバー代役の /test/approve)</summary>
    public void Approve(string member = Member)
    {
        using var http = new HttpClient();
        // EnsureSuccessStatusCode makes a failed approval throw here, before any login is
        // attempted.
        http.PostAsync($"{ServerUrl}/test/approve?member={member}", null).GetAwaiter().GetResult().EnsureSuccessStatusCode();
    }

    /// <summary>ログイン画面から会員でログインする (自動ログインの問いには「する」)</summary>
    public string Login(string member = Member, string password = Password)
    {
        // The login screen's member and password fields are addressed by the fixed numbers 1 and
        // 2.
        Do("type 1 " + member);
        Do("type 2 " + password);
        Tap("[ログイン]");
        // Answers "する" only when the auto-login question appears; otherwise returns the current
        // screen.
        return Screen.Contains("自動ログイン") ? Do("する") : Screen;
    }

    /// <summary>承認してログインし、規約に同意し、志望校を設定してホームまで進む</summary>
    public string LoginToHome()
    {
        Approve();
        Login();
        while (Screen.Contains("[js]")) Do("");
        Tap("[同意する]");
        return SetUniversity();
    }

    /// <summary>志望校設定ページで 東都大・法・国公立大コース・文系 を設定する (初回はお知らせがブラウザーで開く)</summary>
    public string SetUniversity()
    {
        Do("type", "大学名を入力", "東都");
        Tap("[検索]");
        Do("pick", "大学を選択", "0");
        Do("pick", "学部を選択", "0");
        Tap("国公立大コース");
        Tap("文系");
        Tap("[設定する]");
        // On first setup a notice opens in the browser, and "resume" returns to the app.
        return Screen.Contains("[browser]") ? Do("resume") : Screen;
    }

    /// <summary>
    /// アプリが終わり、同じ端末 (データフォルダー) で起動し直す。同じプロセスに残る静的な状態のうち新しいプロセスには
    /// 無いもの (メモリ上のセッション、起動ごとに 1 度の中断データ確認) は、アプリ自身の片付けで消してから起動する。
    /// サーバーのセッションと端末に保存したログインは残る。
    /// </summary>
    public string Relaunch(Action onCreated = null)
    {
        // "sleep" suspends the app, and the loop below answers its pending script calls with empty
        // lines.
        Do("sleep");
        while (Screen.Contains("[js]")) Do("");
        // Runs on the host loop; the private ClearCurrentSession is reached through reflection
        // because it is not public.
        Host.Loop.Invoke(() =>
        {
            KzemiApi.Auth.ClearSession();
            typeof(MemberAuthStateModel).GetMethod("ClearCurrentSession", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(MemberAuthStateModel.Instance, null);
            HomeModel.Instance.Clear();
            return true;
        });
        // Restarts with the old DataDirectory, so the login saved on the device remains; onCreated
        // is passed through to the host.
        Host = JukenKisoApp.Host.Program.Start(Host.DataDirectory, new Uri(ServerUrl), onCreated);
        return Screen = Host.Screen.Render();
    }

    /// <summary>サーバー代役が会員について保存した状態 (state/member-ID.json)</summary>
    public JsonNode Stored(string userId = "10000001")
    {
        var file = Path.Combine(StateDir, $"member-{userId}.json");
        // Returns null when the server has stored nothing for the member.
        return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) : null;
    }

    public void Dispose()
    {
        // The server is stopped before it is disposed.
        server.StopAsync().GetAwaiter().GetResult();
        server.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}

/// <summary>
/// クラス内のテストを名前の順に流す (同じアプリの続きとして書けるように)
/// </summary>
public sealed class ByNameOrderer : ITestCaseOrderer
{
    /// <summary>
    /// Ordinal comparison sorts by character code, so J1 to J5 run in that order; a J10 would sort
    /// before J2.
    /// </summary>
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        => testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
}
