// 代替 (stand-in): ログ API、StudyCast API（連携ページ・同期・学習時間追加）、BAE API（JSON-RPC バッチ）、
// Self API（synchro）の代わり。受信したログ・KVS・ニックネーム・同期データは会員の状態に、
// StudyCast のユーザーキーと日ごとの学習秒数は StudyCast の状態に保存し、そこから答える。
using System.Text.Json;
using System.Text.Json.Nodes;

namespace jp.co.zenvilia.JukenKisoApp.Stubs.Server;

/// <summary>
/// ログ・StudyCast・BAE・Self API
/// </summary>
public class ServiceApi(ServerStore store)
{
    //==============================================================================
    // ルート
    //==============================================================================
    #region map

    public void Map(WebApplication app)
    {
        app.MapPost("/log/add", async (HttpRequest request) => await AddLogAsync(request));
        app.MapPost("/test/kz/log/add.cgi", async (HttpRequest request) => await AddDebugLogAsync(request));
        app.MapGet("/studycast/connect", Connect);
        app.MapPatch("/studycast/api/v1/studyCasts/synchronize", async (HttpRequest request) => await StudyCastAsync(request, Synchronize));
        app.MapPost("/studycast/api/v1/studyCasts/timeAdd", async (HttpRequest request) => await StudyCastAsync(request, TimeAdd));
        app.MapPost("/bae", async (HttpRequest request) => await BaeAsync(request));
        app.MapPost("/api/v1/selfcmps/zenvilia/sakusuta/synchro", async (HttpRequest request) => await SynchroAsync(request));
    }

    #endregion

    //==============================================================================
    // ログ API（セッションが無効なら 460: クライアントはセッションを更新して 1 度だけ送り直す）
    //==============================================================================
    #region log

    private async Task<IResult> AddLogAsync(HttpRequest request)
    {
        var member = SessionMember(request);
        if (member == null)
        {
            return Results.StatusCode(460);
        }
        var body = await Program.ReadJsonAsync(request);
        if (Program.Str(body, "method") != "log.add" || body!["params"]?["logs"] is not JsonArray logs)
        {
            return Program.Json(new { id = Program.Str(body, "id"), jsonrpc = "2.0", error = new { code = -32602, message = "SE13-0001-1100" } });
        }
        store.UpdateMember(member, state =>
        {
            state.Logs.AddRange(logs.Select(l => l?.DeepClone()));
            return 0;
        });
        return Program.Json(new { id = Program.Str(body, "id"), jsonrpc = "2.0", result = 0 });
    }

    /// <summary>
    /// デバッグログ: 届いた本文をそのまま会員の受信ログに加え、空の JSON を返す
    /// </summary>
    private async Task<IResult> AddDebugLogAsync(HttpRequest request)
    {
        var member = SessionMember(request);
        if (member == null)
        {
            return Results.StatusCode(460);
        }
        var body = await Program.ReadJsonAsync(request);
        store.UpdateMember(member, state =>
        {
            state.Logs.Add(body);
            return 0;
        });
        return Program.Json(new { });
    }

    #endregion

    //==============================================================================
    // StudyCast
    //==============================================================================
    #region studycast

    /// <summary>
    /// 連携ページ（deep_link）: StudyCast 側のログインに代わり新しいユーザーキーを発行し、アプリのスキームで戻す
    /// </summary>
    private IResult Connect()
    {
        var userKey = Guid.NewGuid().ToString("N");
        store.Update<StudyCastState, int>("studycast", state =>
        {
            state.Keys[userKey] = new StudyCastKey(true, []);
            return 0;
        });
        return Results.Redirect("jp.co.zenvilia.jukenkisoapp://studycast?userKey=" + userKey);
    }

    /// <summary>API キー（アプリ設定の study_cast.api_key）と本文を確かめてから処理する</summary>
    private async Task<IResult> StudyCastAsync(HttpRequest request, Func<StudyCastState, JsonNode, object> action)
    {
        var config = JsonNode.Parse(File.ReadAllText(Path.Combine(store.DataDir, "appconfig.json")));
        var apiKey = config?["current_version"]?["study_cast"]?["api_key"]?.ToString();
        if (request.Headers.Authorization != "Bearer " + apiKey)
        {
            return Program.Json(Fail(5006, "認証に失敗しました。"), StatusCodes.Status401Unauthorized);
        }
        var body = await Program.ReadJsonAsync(request);
        if (body is not JsonObject)
        {
            return Program.Json(Fail(5001, "リクエストボディが不正です。"), StatusCodes.Status400BadRequest);
        }
        return Program.Json(store.Update<StudyCastState, object>("studycast", state => action(state, body)));
    }

    /// <summary>連携解除</summary>
    private object Synchronize(StudyCastState state, JsonNode body)
    {
        var userKey = Program.Str(body, "userKey") ?? "";
        if (!state.Keys.TryGetValue(userKey, out var key) || !key.Linked)
        {
            return Fail(5002, "StudyCast連携が切れています。");
        }
        state.Keys[userKey] = key with { Linked = false };
        return Ok();
    }

    /// <summary>学習時間の追加（1 日 24 時間まで）</summary>
    private object TimeAdd(StudyCastState state, JsonNode body)
    {
        var userKey = Program.Str(body, "userKey");
        var time = body["time"] is JsonValue t && t.TryGetValue<int>(out var seconds) ? seconds : 0;
        if (string.IsNullOrEmpty(userKey))
        {
            return Fail(5003, "idが存在しません。");
        }
        if (!state.Keys.TryGetValue(userKey, out var key) || !key.Linked)
        {
            return Fail(5002, "StudyCast連携が切れています。");
        }
        if (!Categories.Contains(Program.Str(body, "category") ?? ""))
        {
            return Fail(5004, "カテゴリが不正です。");
        }
        if (time <= 0)
        {
            return Fail(5005, "学習時間が0です。");
        }
        var day = store.Now.ToString("yyyy-MM-dd");
        var total = key.Seconds.GetValueOrDefault(day) + time;
        if (total > 24 * 60 * 60)
        {
            return Fail(5007, "1日の勉強時間の合計が24時間を超えています。");
        }
        key.Seconds[day] = total;
        return Ok();
    }

    private static object Ok() => new { success = true, code = 0, message = "" };

    private static object Fail(int code, string message) => new { success = false, code, message };

    /// <summary>StudyCast のカテゴリ</summary>
    private static readonly string[] Categories =
    [
        "english", "math", "japanese", "physics", "chemistry", "biology", "earth_science", "japanese_history",
        "world_history", "geography", "contemporary_sociery", "politics_and_economics", "ehics", "civics", "other",
        "science", "social_studies",
    ];

    #endregion

    //==============================================================================
    // BAE API（JSON-RPC バッチ。応答は各応答 JSON 文字列の配列）
    //==============================================================================
    #region bae

    private async Task<IResult> BaeAsync(HttpRequest request)
    {
        if (await Program.ReadJsonAsync(request) is not JsonArray calls)
        {
            return Program.Json(new { message = "リクエストが不正です。" });
        }
        var sessionMember = SessionMember(request);
        var responses = calls.Select(call =>
        {
            var id = Program.Str(call, "id");
            var param = call?["params"];
            var member = store.FindMemberByUserId(Program.Str(param, "memberID")) ?? sessionMember;
            var result = member == null ? null : store.UpdateMember(member, state => BaeCall(Program.Str(call, "method"), param, member, state));
            var response = result != null
                ? new { jsonrpc = "2.0", id, result }
                : BaeError(id, member == null ? "0056：会員情報が存在しません。" : "このAPIは提供していません。");
            return JsonSerializer.Serialize(response, ServerStore.Json);
        }).ToList();
        return Program.Json(responses);
    }

    /// <summary>データのあるメソッドだけ答える（それ以外は null）</summary>
    private object? BaeCall(string? method, JsonNode? param, Member member, MemberState state)
    {
        var key = string.Join("|", new[] { "appliID", "kvsKey1", "kvsKey2", "kvsKey3" }.Select(k => Program.Str(param, k) ?? ""));
        switch (method)
        {
            case "common.kvs.get":
                return new { kvsValue = state.Kvs.GetValueOrDefault(key), bizDate = store.Now.ToString("yyyy/MM/dd") };
            case "common.kvs.set":
                state.Kvs[key] = Program.Str(param, "kvsValue") ?? "";
                return new { regRst = "1" };
            case "common.kvs.delete":
                return new { delCount = state.Kvs.Remove(key) ? 1 : 0 };
            case "common.bizDate.get":
                return new { bizDate = store.Now.ToString("yyyy/MM/dd"), yearMonthNo = store.Now.ToString("yyyyMM") };
            case "profile.nickname.get":
                return new { nickname = state.Nickname ?? member.Nickname };
            case "profile.nickname.create":
                state.Nickname = Program.Str(param, "nickname");
                return new { registrationResult = "1" };
            case "profile.memberInfo.get":
                return new
                {
                    memberInformation = new
                    {
                        memberId = member.UserId,
                        birthday = member.Birthday,
                        currentSchoolYearCode = member.SchoolYearCode,
                        currentYearMonthNo = store.Now.ToString("yyyyMM"),
                        residePrefectureCode = member.PrefectureCode,
                        withdrawKubun = "0",
                    },
                };
            default:
                return null;
        }
    }

    /// <summary>エラー応答（バリデーターが読む message と JSON-RPC の error）</summary>
    private static object BaeError(string? id, string message) =>
        new { jsonrpc = "2.0", id, message, error = new { code = -32601, message } };

    #endregion

    //==============================================================================
    // Self API（受け取った同期データを保存し、前回分から答える）
    //==============================================================================
    #region self

    private async Task<IResult> SynchroAsync(HttpRequest request)
    {
        var body = await Program.ReadJsonAsync(request);
        var member = store.FindMemberByUserId(Program.Str(body, "userId"));
        if (member == null)
        {
            return Program.Json(new { responseCode = "1", data = (object?)null });
        }
        var previous = store.UpdateMember(member, state =>
        {
            var last = state.Synchro;
            state.Synchro = body!.DeepClone();
            return last;
        });
        // 前回の業務日を最終訪問日に、extentions の key1 が項目名と同じ値をその項目に返す
        var data = SynchroFields.ToDictionary(f => f, f => (object?)(body!["extentions"] as JsonArray ?? [])
            .FirstOrDefault(e => Program.Str(e, "key1") == f)?["value"]?.ToString() ?? "");
        data["lastVisitDate"] = Program.Str(previous, "bizDate") ?? Program.Str(body, "bizDate") ?? "";
        data["message"] = new { messageID = "", text = "" };
        return Program.Json(new { responseCode = "0", data });
    }

    private static readonly string[] SynchroFields =
    [
        "destination", "learningGoal", "englishCourse", "mathCourse", "japaneseCourse", "plan", "bunri", "goodSubject",
        "badSubject", "recommendUse", "studyStart", "englishTest", "subjectChoice", "examNeeds", "clubFrequency",
        "homeworkAmount", "problemSolvingType", "utilizationStatus", "initiativeStyle", "zemiEffort", "additional1",
        "additional2", "additional3", "additional4", "additional5", "additional6", "additional7", "additional8",
        "additional9", "additional10",
    ];

    #endregion

    //==============================================================================
    // 内部
    //==============================================================================
    #region private

    /// <summary>X-LOCAL-APP-HTTPS-KEY（セッションID）の会員。無効なら null</summary>
    private Member? SessionMember(HttpRequest request)
    {
        string sessionId = request.Headers["X-LOCAL-APP-HTTPS-KEY"].ToString();
        var userId = store.Update<AuthState, string?>("auth", state =>
            state.Sessions.TryGetValue(sessionId, out var session) && session.Expires > store.Now ? session.UserId : null);
        return store.FindMemberByUserId(userId);
    }

    #endregion
}
