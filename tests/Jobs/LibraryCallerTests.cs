/*
 * Calls each KzemiApi client end to end against the stub server, which listens on a loopback port
 * with a new temporary state folder for each test. InitializeAsync starts the server, resets the
 * shared HttpClient for its address and points KzemiApi.Auth at it. Most tests then log in as the
 * seeded member and point their own client's preference at a path under the same URL. DisposeAsync
 * clears the signed-in session, stops the server and deletes the folder, so no test sees another
 * test's member or data. Several assertions read the seed JSON or the server's state files
 * directly to check what arrived.
 */
using System.Text.Json.Nodes;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Self;
using jp.co.zenvilia.KzemiApiClient.Api.Self.Requests;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using Microsoft.AspNetCore.Builder;
using Xunit;
using Server = jp.co.zenvilia.JukenKisoApp.Stubs.Server;

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// ライブラリの呼び出し側のジョブ: 各 KzemiApi クライアントと SelfApi を、ループバックに立てたサーバー代替
/// （テストごとに新しい状態フォルダー）に向けて使う。KzemiApi のクライアントとサインイン中の会員はプロセス共通なので 1 つずつ走らせる。
/// </summary>
[Collection("KzemiApi")]
public class LibraryCallerTests : IAsyncLifetime
{
    /// <summary>
    /// The field is initialised when the instance is constructed, and xUnit constructs a new
    /// instance for each test, so every test gets its own folder.
    /// </summary>
    private readonly string stateDir = Directory.CreateTempSubdirectory("libjobs-").FullName;
    private WebApplication server;
    private string url;

    public async Task InitializeAsync()
    {
        // Port 0 lets the operating system pick a free port, and the actual address is read from
        // Urls once the server has started.
        server = Server.Program.Create(["--urls", "http://127.0.0.1:0", "--state", stateDir]);
        await server.StartAsync();
        url = server.Urls.First();
        // HttpClient はホストごとに 1 つ: 他のテストが 127.0.0.1 に差し込んだハンドラーを既定に戻す
        HttpClientFactory.GetHttpClient(url, true);
        // Every test sets the base URL again because the previous test's server and port no longer
        // exist.
        KzemiApi.Auth.Preference.BaseUrl = url;
        KzemiApi.Auth.Preference.AppId = "libjobs";
    }

    public async Task DisposeAsync()
    {
        // Clearing the session keeps the next test from starting signed in as this test's member.
        KzemiApi.Auth.ClearSession();
        await server.DisposeAsync();
        // The delete is recursive, so the files the server wrote during the test go with the
        // folder.
        Directory.Delete(stateDir, true);
    }

    /// <summary>サーバー代替のシード（data フォルダー）の JSON</summary>
    private static JsonNode Seed(string file) =>
        JsonNode.Parse(File.ReadAllText(Path.Combine(Server.ServerStore.ProjectDir, "data", file)));

    /// <summary>
    /// These are the seeded member's credentials. Tests log in after setting their client's URL
    /// because member-derived values such as EncryptedMemberId need a session.
    /// </summary>
    private static Task LoginAsync() => KzemiApi.Auth.LoginAsync("jk0001", "pass0001");

    [Fact]
    public async Task Auth_LogsIn_UpdatesTheSession_GetsAOnetimeKey_AndLogsOut()
    {
        var wrong = await Assert.ThrowsAsync<AppException>(() => KzemiApi.Auth.LoginAsync("jk0001", "wrong"));
        // A wrong password throws an AppException of type Auth with the code shown, instead of
        // returning normally.
        Assert.Equal((AppExceptionType.Auth, "CE02-0001-0001"), (wrong.Type, wrong.ErrorCode));

        await LoginAsync();
        var (sessionId, firstAuthId) = (KzemiApi.Auth.SessionId, KzemiApi.Auth.AuthId);
        await KzemiApi.Auth.UpdateSessionAsync();
        // Updating keeps both the member id and the session id and issues a new auth id, which the
        // next line checks.
        Assert.Equal(("10000001", sessionId), (KzemiApi.Auth.UserId, KzemiApi.Auth.SessionId));
        Assert.NotEqual(firstAuthId, KzemiApi.Auth.AuthId);
        Assert.False(string.IsNullOrEmpty(await KzemiApi.Auth.GetOnetimeKey()));

        var authId = KzemiApi.Auth.AuthId;
        await KzemiApi.Auth.LogoutAsync();
        Assert.False(KzemiApi.Auth.HasSession);
        // サーバー側でもセッションは終わっている: 更新するとログインし直しを求められる
        var ended = await Assert.ThrowsAsync<AppException>(() => KzemiApi.Auth.UpdateSessionAsync(sessionId, authId));
        Assert.Equal(("CE02-0002-0003", "login"), (ended.ErrorCode, ended.NextOperation));
    }

    [Fact]
    public async Task Aws_SavesUserInfoAndASubunitResult_AndReadsThemBack()
    {
        var settings = Seed("settings.json");
        var aws = KzemiApi.Aws;
        aws.Preference.BaseUrl = url;
        // The AES key and IV are taken from the stub's seed settings, so the client encrypts the
        // member id with the key pair the stub server is seeded with.
        aws.Preference.AesEncryptionKey = settings["aesKey"].GetValue<string>();
        aws.Preference.AesEncryptionInitializeVector = settings["aesIv"].GetValue<string>();
        await LoginAsync();

        // A one-minute window around the local DateTime.Now allows for request delay while still
        // checking that the server clock is close.
        Assert.InRange(await aws.GetTimeAsync(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

        await aws.SetUserInfoAsync(new()
        {
            MemberId = aws.EncryptedMemberId,
            Settings = new()
            {
                UnivInfo = new() { UnivVer = "2026", UnivCd = "0001", UnivShortName = "東京大", GakubuCd = "01", GakubuShortName = "法" },
                CourseCd = "1",
                BunriCd = "2",
                StudyCastInfo = new(),
            },
        });
        // The user info is read back by the same encrypted member id that it was saved under.
        var saved = (await aws.GetUserInfoAsync(new() { MemberId = aws.EncryptedMemberId })).Settings;
        Assert.Equal(("0001", "法", "1", "2"), (saved.UnivInfo.UnivCd, saved.UnivInfo.GakubuShortName, saved.CourseCd, saved.BunriCd));

        var result = await aws.SetSubunitResultAsync(new()
        {
            MemberId = aws.EncryptedMemberId,
            SubjectCd = "E", CourseCd = "E1", UnitCd = "E1002", SubunitCd = "E1002001",
            Questions = [new SubunitQuestionRequestMaster { QuestionCd = "E100200101", Result = 1, ClearFlg = 1, WorkingTime = 40 }],
        });
        // Subunit E1002001, with its one question cleared, reports complete and names E1002002 as
        // the next subunit.
        Assert.Equal((1, "E1002002"), (result.CompleteFlg, result.NextUnit.SubunitCd));
        var units = await aws.GetUnitsAsync(new() { MemberId = aws.EncryptedMemberId, SubjectCd = "E", CourseCd = "E1" });
        var progress = units.Units.Single(u => u.UnitCd == "E1002").Subunits.Single(s => s.SubunitCd == "E1002001");
        // The unit list reflects the result saved above: one question, one correct and one
        // cleared.
        Assert.Equal((1, 1, 1), (progress.QuestionCount, progress.CorrectCount, progress.ClearCount));
    }

    [Fact]
    public async Task Cdn_LoadsAMasterJson_AndReportsAMissingOneAsACdnError()
    {
        var master = await KzemiApi.Cdn.RequestAsync<JsonObject>(new Uri(url + "/cdn/master/display_item/display_item_master.json"));
        Assert.Equal("国公立大コース", master["univ_course_items"][0]["disp_name"].GetValue<string>());

        var missing = await Assert.ThrowsAsync<AppException>(() => KzemiApi.Cdn.RequestAsync<JsonObject>(new Uri(url + "/cdn/master/none.json")));
        // A missing CDN file surfaces as an AppException of type Cdn with the code below, not as a
        // raw HTTP failure.
        Assert.Equal((AppExceptionType.Cdn, "CE04-0001-2100"), (missing.Type, missing.ErrorCode));
    }

    [Fact]
    public async Task Log_SendsUsageLogs_AndAsksForASessionUpdateWhenTheSessionIsGone()
    {
        KzemiApi.Log.Preference.BaseUrl = url + "/log/add";
        KzemiApi.Log.Preference.CallerId = "libjobs";
        LogRecord[] logs = [new() { UserKey = "10000001", Date = "2026-12-13 09:00:00.000", ScreenId = "HOME", Action = "DISP", AppVersion = "1.0.0" }];

        // Without a logged-in session, sending usage logs fails and names update_session as the
        // next operation.
        var stale = await Assert.ThrowsAsync<AppException>(() => KzemiApi.Log.RequestAsync(logs));
        Assert.Equal(("CE13-0001-2100", "update_session"), (stale.ErrorCode, stale.NextOperation));

        await LoginAsync();
        Assert.True(await KzemiApi.Log.RequestAsync(logs));

        KzemiApi.Log.Preference.DebugLogBaseUrl = url;
        // The debug log goes to DebugLogBaseUrl. The next lines show that it was stored after the
        // usage log as an empty JSON object.
        Assert.NotNull(await KzemiApi.Log.RequestAsync(new DebugLogApiRequest()));
        // The stub keeps received logs per member: index 0 is the usage record and index 1 is the
        // debug log.
        var received = JsonNode.Parse(File.ReadAllText(Path.Combine(stateDir, "member-10000001.json")))["logs"].AsArray();
        Assert.Equal(("HOME", "{}"), ((string)received[0]["screen_id"], received[1].ToJsonString()));
    }

    [Fact]
    public async Task StudyCast_AddsCappedStudyTime_ThenSynchronizeEndsTheLink()
    {
        KzemiApi.StudyCast.Preference.EndPointUrl = url + "/studycast";
        KzemiApi.StudyCast.Preference.ApiKey = Seed("appconfig.json")["current_version"]["study_cast"]["api_key"].GetValue<string>();
        // 連携ページ（deep_link）が発行するユーザーキーは、アプリへ戻すリダイレクトに載る
        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        // Redirects are not followed, so the Location header can be read. The user key is taken as
        // the text after the first '=' in its query.
        var userKey = (await browser.GetAsync(url + "/studycast/connect")).Headers.Location.Query.Split('=')[1];

        // 25 時間は 24 時間に切り詰めて送るので、1 日の上限（5007）に掛からない
        Assert.True((await KzemiApi.StudyCast.RequestTimeAddAsync("english", 25 * 60 * 60, userKey)).Success);
        Assert.True((await KzemiApi.StudyCast.RequestSynchronizeAsync(userKey)).Success);

        // A second synchronize on the ended link returns code 5002 in its result instead of
        // throwing. A time add on that link throws an error whose code ends in the same number.
        Assert.Equal(5002, (await KzemiApi.StudyCast.RequestSynchronizeAsync(userKey)).Code);
        var unlinked = await Assert.ThrowsAsync<AppException>(() => KzemiApi.StudyCast.RequestTimeAddAsync("english", 60, userKey));
        Assert.Equal("CE08-0002-5002", unlinked.ErrorCode);
    }

    [Fact]
    public async Task Bae_BatchSetsKvsValues_ThatALaterBatchReadsBackWithOtherBundles()
    {
        KzemiApi.Bae.Preference.EndpointUrl = url + "/bae";
        KzemiApi.Bae.Preference.CallerId = "libjobs";
        await LoginAsync();

        KvsSetRequestBundle[] sets = [new("libjobs", "goal", "合格"), new("libjobs", "memo", "day1", "英単語")];
        // Both sets go out in one batch, and each bundle records its own success.
        await KzemiApi.Bae.RequestAsync(sets);
        Assert.All(sets, set => Assert.True(set.IsExecSucceeded));

        var create = new NicknameCreateRequestBundle("10000001", "kz", "13", "じろう");
        await KzemiApi.Bae.RequestAsync(create);
        Assert.True(create.IsExecSucceeded);

        var goal = new KvsGetRequestBundle("libjobs", "goal");
        var memo = new KvsGetRequestBundle("libjobs", "memo", "day1");
        var nickname = new NicknameGetRequestBundle();
        // One batch mixes two key-value reads with a nickname read. Each bundle is filled from its
        // own reply, which shows that the values from the earlier batches were kept on the server.
        await KzemiApi.Bae.RequestAsync(goal, memo, nickname);
        Assert.Equal(("合格", "英単語", "じろう"), (goal.Value, memo.Value, nickname.Nickname));
    }

    [Fact]
    public async Task Self_Synchro_AnswersFromTheExtentions_AndRemembersTheLastVisit()
    {
        var self = new SelfApi();
        self.Preference.BaseUrl = url;
        // This local function builds the same request each time and varies only BizDate.
        TamamaruSynchroRequest Synchro(string bizDate) => new()
        {
            UserId = "10000001",
            BizDate = bizDate,
            Extentions = [new() { AppliID = "libjobs", Key1 = "destination", Value = "東京" }],
        };

        var first = await self.RequestAsync(Synchro("2026/12/01"));
        var second = await self.RequestAsync(Synchro("2026/12/13"));

        // The first call returns the destination from its extension, and the second call reports
        // the first call's date as the last visit.
        Assert.Equal(("0", "東京", "2026/12/01"), (second.ResponseCode, first.Data.Destination, second.Data.LastVisitDate));
    }
}
