/*
 * Prepares what the app models need inside a test process. It swaps the MAUI AppInfo and
 * DeviceInfo for proxies answering from a fixed table and installs an inline dispatcher. It also
 * starts an HttpListener on a free loopback port that answers each request path from the Routes
 * table. HTTP clients are registered so requests to the fixed app-config host are forwarded to
 * that listener. Tests create it with using, call LoadAppConfigAsync, then add routes for what
 * they exercise. Dispose stops the listener, clears AppStateModel and puts back the facades
 * captured at construction.
 */
using System.Net;
using System.Reflection;
using System.Text;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.Tests.App;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;

namespace jp.co.zenvilia.Tests.App.Models;

/// <summary>
/// アプリのモデルを動かすための環境：端末情報・ディスパッチャーと、127.0.0.1 の空きポートで応答するテスト用サーバ。
/// アプリ設定の固定ホストもこのサーバへ向ける。
/// </summary>
public sealed class AppTestEnvironment : IDisposable
{
    /// <summary>インターフェースの getter を名前で答える端末情報（AppInfo / DeviceInfo の代わり）</summary>
    public class EssentialsProxy : DispatchProxy
    {
        /// <summary>
        /// Keys are getter method names as DispatchProxy sees them, with the get_ prefix; both
        /// proxies share this one static table.
        /// </summary>
        internal static readonly Dictionary<string, object> Values = new()
        {
            ["get_VersionString"] = "1.0.0", ["get_Name"] = "JukenKisoApp", ["get_Platform"] = DevicePlatform.Android,
        };

        /// <summary>
        /// A member missing from the table returns a default instance for value types, for example
        /// 0 or false, and null for reference types and void.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) => Values.GetValueOrDefault(targetMethod.Name)
            ?? (targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null);
    }

    /// <summary>固定ホストへの要求をテスト用サーバへ転送する</summary>
    private sealed class ForwardHandler(string baseUrl) : DelegatingHandler(new HttpClientHandler())
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.RequestUri = new Uri(baseUrl + request.RequestUri.PathAndQuery);
            return base.SendAsync(request, cancellationToken);
        }
    }

    /// <summary>パスごとの応答（null を返すと 403）</summary>
    public Dictionary<string, Func<HttpListenerRequest, string>> Routes { get; } = new();

    public string BaseUrl { get; }

    private readonly HttpListener listener = new();

    /// <summary>
    /// These three are captured before the constructor replaces them, so Dispose can restore them.
    /// </summary>
    private readonly IAppInfo previousAppInfo = AppInfo.Current;

    private readonly IDeviceInfo previousDeviceInfo = DeviceInfo.Current;

    private readonly IDispatcherProvider previousDispatcherProvider = DispatcherProvider.Current;

    public AppTestEnvironment()
    {
        DispatcherProvider.SetCurrent(new ViewTestPlatform.InlineDispatcher());
        // The facades' SetCurrent is non-public static, so it is called through reflection.
        SetCurrent(typeof(AppInfo), DispatchProxy.Create<IAppInfo, EssentialsProxy>());
        SetCurrent(typeof(DeviceInfo), DispatchProxy.Create<IDeviceInfo, EssentialsProxy>());

        // Binding port 0 makes the OS pick a free port; the probe is then stopped so the
        // HttpListener can take that port.
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        BaseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        listener.Prefixes.Add(BaseUrl + "/");
        listener.Start();
        // Runs in the background until the listener stops; the task is deliberately not awaited.
        _ = ServeAsync();

        // The config host's client gets the forwarding handler, so the app's config request
        // reaches this listener.
        HttpClientFactory.GetHttpClient("https://appconfig.example", true, new ForwardHandler(BaseUrl));
        HttpClientFactory.GetHttpClient(BaseUrl, true);
        // Default server time for the business date, which LoadAppConfigAsync also exposes under
        // /current and /review.
        Routes["/api/getTime"] = _ => "2030/01/15 10:00:00";
        // Clears app state left by an earlier test before this one loads its config.
        AppStateModel.Instance.Clear();
    }

    private static void SetCurrent(Type facade, object implementation)
        => facade.GetMethod("SetCurrent", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [implementation]);

    private async Task ServeAsync()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                // Stop makes this throw; the filter catches only that case and leaves the loop,
                // while errors during listening escape.
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            // Routes match on AbsolutePath, so query strings are ignored; an unknown path or a
            // null body gives 403 with an empty body.
            var body = Routes.TryGetValue(context.Request.Url.AbsolutePath, out var route) ? route(context.Request) : null;
            context.Response.StatusCode = body == null ? 403 : 200;
            var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    /// <summary>アプリ設定（このアプリの版 1.0.0 を current に持つ）を返し、読み込む</summary>
    public Task LoadAppConfigAsync(string currentVersion = "1.0.0", string reviewVersion = "0.0.1", string extra = "")
    {
        // The entry JSON is left without its closing brace so extra can add fields before the "}"
        // appended after it.
        string Version(string version, string name) => $$"""
            {"version":"{{version}}","auth_url":"{{BaseUrl}}","cdn_url":"{{BaseUrl}}","log_url":"{{BaseUrl}}/log",
             "api":{"url":"{{BaseUrl}}/{{name}}"},"study_cast":{"api_url":"{{BaseUrl}}/sc","api_key":"key-{{name}}"}
            """ + extra + "}";
        Routes["/rel/A/sp_434/android/appconfig.json"] = _ => $$"""
            {"current_version":{{Version(currentVersion, "current")}},"review_version":{{Version(reviewVersion, "review")}},
             "appstore_url":"{{BaseUrl}}/store","log":{"status":"0","interval":120,"max_count":50} }
            """;
        // The chosen entry's API URL is BaseUrl/current or BaseUrl/review, so the time route is
        // mirrored under both prefixes.
        Routes["/current/api/getTime"] = Routes["/review/api/getTime"] = Routes["/api/getTime"];
        return AppStateModel.Instance.UpdateAppConfigAsync(false);
    }

    public void Dispose()
    {
        // Stopping first ends ServeAsync before shared state is reset.
        listener.Stop();
        AppStateModel.Instance.Clear();
        SetCurrent(typeof(AppInfo), previousAppInfo);
        SetCurrent(typeof(DeviceInfo), previousDeviceInfo);
        DispatcherProvider.SetCurrent(previousDispatcherProvider);
    }
}
