// 代替 (stand-in): アプリとライブラリが呼ぶサーバー群の代わり。ここでは手に入らないため、
// ASP.NET の最小 API としてこのマシンの 127.0.0.1 に立てる。代わりを務めるのは:
//   アプリ設定のホスト (appconfig.example) と利用規約設定のホスト (content.example) の固定パス、
//   CDN（マスター JSON・問題 HTML・画像）、認証 API（/appapi/*, /appsso/sso）、受験生応援 API（/juken/api/* ほか）、
//   ログ API、StudyCast API、BAE API（JSON-RPC）、Self API（synchro）、設定が指す Web ページ。
// 起動: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--data DIR] [--state DIR] [--today yyyy-MM-dd]
// 承認チェックは有効のまま: 承認 URL はどの会員にも 403 を返す。テスト専用の POST /test/approve?member=ID だけが
// 会員 1 人を（このプロセスの間だけ）承認する。
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.StaticFiles;

namespace jp.co.zenvilia.JukenKisoApp.Stubs.Server;

/// <summary>
/// サーバー代替の起動
/// </summary>
public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    /// <summary>
    /// サーバーを組み立てる（テストからは Create(...).StartAsync() で起動できる）
    /// </summary>
    /// <param name="args">--urls URL（既定 http://127.0.0.1:5080）, --data シードのフォルダー, --state 状態のフォルダー, --today 業務日</param>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        }
        var config = builder.Configuration;
        var store = new ServerStore(
            config["data"] ?? Path.Combine(ServerStore.ProjectDir, "data"),
            config["state"] ?? Path.Combine(ServerStore.ProjectDir, "state"),
            DateTime.TryParse(config["today"], out var today) ? today : null);

        var app = builder.Build();
        MapContents(app, store);
        new AuthApi(store).Map(app);
        new StudyApi(store).Map(app);
        new ServiceApi(store).Map(app);
        return app;
    }

    //==============================================================================
    // 共通
    //==============================================================================
    #region common

    /// <summary>
    /// クライアントが実際に使ったこのサーバーのアドレス（接続先のIPとポート。固定ホスト経由の転送でも同じ）
    /// </summary>
    public static string Self(HttpContext context)
    {
        var ip = context.Connection.LocalIpAddress;
        if (ip == null)
        {
            return $"{context.Request.Scheme}://{context.Request.Host}";
        }
        if (ip.IsIPv4MappedToIPv6)
        {
            ip = ip.MapToIPv4();
        }
        var host = ip.AddressFamily == AddressFamily.InterNetworkV6 ? $"[{ip}]" : ip.ToString();
        return $"{context.Request.Scheme}://{host}:{context.Connection.LocalPort}";
    }

    /// <summary>JSON 応答</summary>
    public static IResult Json(object? value, int? statusCode = null) =>
        Results.Json(value, ServerStore.Json, statusCode: statusCode);

    /// <summary>JSON 本文を読む（読めなければ null）</summary>
    public static async Task<JsonNode?> ReadJsonAsync(HttpRequest request)
    {
        try
        {
            return await JsonNode.ParseAsync(request.Body);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>JSON の文字列値（無ければ null）</summary>
    public static string? Str(JsonNode? node, string name) =>
        node is JsonObject obj && obj[name] is JsonValue v && v.TryGetValue<string>(out var s) ? s : null;

    #endregion

    //==============================================================================
    // 固定ホストの設定・CDN・Web ページ・問題 HTML
    //==============================================================================
    #region contents

    private static void MapContents(WebApplication app, ServerStore store)
    {
        // アプリ設定（appconfig.example の固定パス。android / ios）
        app.MapGet("/rel/A/sp_434/{platform}/appconfig.json", (HttpContext context) =>
            ServeFile(context, store.DataDir, "appconfig.json"));
        // 利用規約設定と利用規約ページ（content.example の固定パス）
        app.MapGet("/rel/A/common/kiyaku/{file}", (HttpContext context, string file) =>
            ServeFile(context, Path.Combine(store.DataDir, "terms"), file));
        // 問題 HTML（テンプレートに問題データを埋める）
        app.MapGet("/cdn/questions/{questionCd}.html", (HttpContext context, string questionCd) =>
            store.Questions.TryGetValue(questionCd, out var question)
                ? Results.Text(QuestionPage(store, question), "text/html", Encoding.UTF8)
                : Results.NotFound());
        // CDN（マスター JSON・画像）
        app.MapGet("/cdn/{**path}", (HttpContext context, string path) =>
            ServeFile(context, Path.Combine(store.DataDir, "cdn"), path));
        // お知らせ・学習法・FAQ などの Web ページ
        app.MapGet("/pages/{file}", (HttpContext context, string file) =>
            ServeFile(context, Path.Combine(store.DataDir, "pages"), file));
        // 会員サイト切替（kzemi_switch_url）: next へ進める
        app.MapGet("/switch", (string? next) =>
            Uri.IsWellFormedUriString(next, UriKind.Absolute) ? Results.Redirect(next) : Results.BadRequest());
    }

    /// <summary>
    /// data 配下のファイルを返す。テキストの {server} はこのサーバーのアドレス、{port} はそのポートに置き換える
    /// </summary>
    private static IResult ServeFile(HttpContext context, string folder, string path)
    {
        var root = Path.GetFullPath(folder) + Path.DirectorySeparatorChar;
        var full = Path.GetFullPath(Path.Combine(root, path));
        if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
        {
            return Results.NotFound();
        }
        if (!ContentTypes.TryGetContentType(full, out var contentType))
        {
            contentType = "application/octet-stream";
        }
        if (contentType.StartsWith("image/"))
        {
            return Results.File(full, contentType);
        }
        // {port}: 承認 URL は別ホスト名 (localhost) で名指す (アプリは承認 URL のホストの HttpClient を作り直すため)
        return Results.Text(File.ReadAllText(full).Replace("{server}", Self(context))
            .Replace("{port}", context.Connection.LocalPort.ToString()), contentType, Encoding.UTF8);
    }

    /// <summary>
    /// 問題ページ（data/cdn/questions/question.html に問題文・選択肢・正答・解説を埋める）
    /// </summary>
    private static string QuestionPage(ServerStore store, Question question)
    {
        static string Html(string s) => System.Net.WebUtility.HtmlEncode(s);
        var choices = string.Concat(question.Choices.Select((c, i) =>
            $"<li><button id=\"choice{i + 1}\" onclick=\"choose('{i + 1}')\">{Html(c)}</button></li>"));
        return File.ReadAllText(Path.Combine(store.DataDir, "cdn", "questions", "question.html"))
            .Replace("{{questionCd}}", question.QuestionCd)
            .Replace("{{questionPattern}}", question.QuestionPattern)
            .Replace("{{title}}", Html(question.QuestionTitle))
            .Replace("{{text}}", Html(question.Text))
            .Replace("{{choices}}", choices)
            .Replace("{{answer}}", JsonSerializer.Serialize(question.Answer))
            .Replace("{{explanation}}", Html(question.Explanation));
    }

    private static readonly FileExtensionContentTypeProvider ContentTypes = new();

    #endregion
}
