// 代替 (stand-in): 認証 API（ログイン・セッション更新・ワンタイムキー・ログアウト）、アプリ SSO、承認 URL の代わり。
// シードの会員のパスワードを確かめ、セッションID・認証ID・ワンタイムIDを発行して確かめる。
// 認証IDの期限切れ・不一致、セッションの期限切れには、クライアントのバリデーターが扱う結果コードを返す。
namespace jp.co.zenvilia.JukenKisoApp.Stubs.Server;

/// <summary>
/// 認証 API・SSO・承認
/// </summary>
public class AuthApi(ServerStore store)
{
    //==============================================================================
    // ルート
    //==============================================================================
    #region map

    public void Map(WebApplication app)
    {
        app.MapPost("/appapi/authapi", async (HttpRequest request) => Login(await request.ReadFormAsync()));
        app.MapPost("/appapi/update", async (HttpRequest request) => Program.Json(UpdateSession(await request.ReadFormAsync())));
        app.MapPost("/appapi/onetimekey", async (HttpRequest request) => Program.Json(OnetimeKey(await request.ReadFormAsync())));
        app.MapPost("/appapi/logout", async (HttpRequest request) => Program.Json(Logout(await request.ReadFormAsync())));
        app.MapGet("/appsso/sso", Sso);
        app.MapGet("/approval/check", Approval);
        // テスト専用: テスト自身の呼び出しで会員 1 人を承認する（メモリ上のみ。再起動で消える）
        app.MapPost("/test/approve", (string? member) =>
        {
            var found = store.FindMemberByLogin(member) ?? store.FindMemberByUserId(member);
            if (found == null)
            {
                return Results.NotFound();
            }
            lock (store.Approved)
            {
                store.Approved.Add(found.UserId);
            }
            return Results.Ok();
        });
    }

    #endregion

    //==============================================================================
    // 認証 API（フォームで受け、JSON で返す）
    //==============================================================================
    #region auth api

    /// <summary>ログイン</summary>
    private IResult Login(IFormCollection form)
    {
        if (string.IsNullOrEmpty(form["app_id"]))
        {
            return Program.Json(Result("AUTH1011"));
        }
        var member = store.FindMemberByLogin(form["user_name"]);
        if (member == null || member.Password != form["user_password"])
        {
            return Program.Json(Result("AUTH0001"));
        }
        var result = Result("AUTH0000");
        result["loginid"] = member.LoginId;
        result["userid"] = member.UserId;
        result["session"] = Array.Empty<object>();
        if (form["create_session"] == "ON")
        {
            store.Update<AuthState, Dictionary<string, object?>>("auth", state =>
            {
                var sessionId = NewId();
                state.Sessions[sessionId] = NewAuth(member.UserId);
                return AddSession(result, sessionId, state.Sessions[sessionId]);
            });
        }
        return Program.Json(result);
    }

    /// <summary>セッション更新（認証IDを新しくし、期限を延ばす）</summary>
    private Dictionary<string, object?> UpdateSession(IFormCollection form) =>
        store.Update<AuthState, Dictionary<string, object?>>("auth", state =>
        {
            string sessionId = form["sessionid"].ToString();
            var session = LiveSession(state, sessionId);
            if (session == null)
            {
                return Result("UPDATE0003");
            }
            if (session.AuthId != form["authid"])
            {
                return Result("UPDATE0002");
            }
            state.Sessions[sessionId] = NewAuth(session.UserId);
            var result = Result("UPDATE0000");
            result["userid"] = session.UserId;
            return AddSession(result, sessionId, state.Sessions[sessionId]);
        });

    /// <summary>ワンタイムキー発行</summary>
    private Dictionary<string, object?> OnetimeKey(IFormCollection form) =>
        store.Update<AuthState, Dictionary<string, object?>>("auth", state =>
        {
            var session = LiveSession(state, form["sessionid"]);
            if (session == null)
            {
                return Result("ONETIME0003");
            }
            if (session.AuthId != form["authid"] || session.AuthExpires <= store.Now)
            {
                return Result("ONETIME0001");
            }
            foreach (var expired in state.Onetimes.Where(o => o.Value.Expires <= store.Now).Select(o => o.Key).ToList())
            {
                state.Onetimes.Remove(expired);
            }
            var onetimeId = NewId();
            state.Onetimes[onetimeId] = new Onetime(session.UserId, store.Now.AddMinutes(store.Settings.OnetimeMinutes), false);
            var result = Result("ONETIME0000");
            result["onetimeid"] = onetimeId;
            return result;
        });

    /// <summary>ログアウト</summary>
    private Dictionary<string, object?> Logout(IFormCollection form) =>
        store.Update<AuthState, Dictionary<string, object?>>("auth", state =>
            LiveSession(state, form["sessionid"]) != null && state.Sessions.Remove(form["sessionid"].ToString())
                ? Result("LOGOUT0000")
                : Result("LOGOUT0001"));

    #endregion

    //==============================================================================
    // SSO と承認
    //==============================================================================
    #region sso / approval

    /// <summary>
    /// アプリ SSO: ワンタイムIDを使い切り、next へ転送する（転送先に ssoid として渡す）
    /// </summary>
    private IResult Sso(string? onetimeid, string? next)
    {
        var valid = onetimeid != null && store.Update<AuthState, bool>("auth", state =>
        {
            if (!state.Onetimes.TryGetValue(onetimeid, out var onetime) || onetime.Used || onetime.Expires <= store.Now)
            {
                return false;
            }
            state.Onetimes[onetimeid] = onetime with { Used = true };
            return true;
        });
        if (!valid || !Uri.IsWellFormedUriString(next, UriKind.Absolute))
        {
            return Results.Text("ワンタイムIDが無効です。", statusCode: StatusCodes.Status403Forbidden);
        }
        return Results.Redirect(next + (next.Contains('?') ? "&" : "?") + "ssoid=" + Uri.EscapeDataString(onetimeid!));
    }

    /// <summary>
    /// 承認 URL: SSO を通った会員が承認済みなら 200、それ以外は 403
    /// </summary>
    private IResult Approval(string? ssoid)
    {
        var userId = ssoid == null ? null : store.Update<AuthState, string?>("auth", state =>
            state.Onetimes.TryGetValue(ssoid, out var onetime) && onetime.Used && onetime.Expires > store.Now ? onetime.UserId : null);
        bool approved;
        lock (store.Approved)
        {
            approved = userId != null && store.Approved.Contains(userId);
        }
        return approved ? Results.Text("承認済み") : Results.Text("ご利用いただけません。", statusCode: StatusCodes.Status403Forbidden);
    }

    #endregion

    //==============================================================================
    // 内部
    //==============================================================================
    #region private

    private AuthSession? LiveSession(AuthState state, string? sessionId) =>
        sessionId != null && state.Sessions.TryGetValue(sessionId, out var session) && session.Expires > store.Now ? session : null;

    private AuthSession NewAuth(string userId) =>
        new(userId, NewId(), store.Now.AddDays(store.Settings.SessionDays), store.Now.AddMinutes(store.Settings.AuthMinutes));

    private static Dictionary<string, object?> AddSession(Dictionary<string, object?> result, string sessionId, AuthSession session)
    {
        result["session"] = new[] { new { secure = "true", name = "JKSESSIONID", id = sessionId } };
        result["authid"] = session.AuthId;
        return result;
    }

    private static Dictionary<string, object?> Result(string resultCode) => new()
    {
        ["result"] = resultCode.EndsWith("0000") ? "OK" : "NG",
        ["resultcode"] = resultCode,
    };

    private static string NewId() => Guid.NewGuid().ToString("N");

    #endregion
}
