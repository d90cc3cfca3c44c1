using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using Xunit;

namespace jp.co.zenvilia.Tests.App;

/// <summary>
/// ビューのテストは共有の状態（ディスパッチャー、Application.Current）を使うため、他と並行させない
/// </summary>
[CollectionDefinition(ViewTestPlatform.Name, DisableParallelization = true)]
public class ViewTestCollection
{
}

/// <summary>
/// ビューのテスト用の最小のプラットフォーム（電話では Android がすることのうち、テストに要る分だけ）:
/// その場で実行するディスパッチャーとメインスレッド、ネットワーク（常に接続）、端末情報、メモリ上のセキュアストレージ、
/// ナビゲーションに完了を返しダイアログと JavaScript を記録するハンドラー。
/// </summary>
public static class ViewTestPlatform
{
    /// <summary>
    /// テストコレクション名
    /// </summary>
    public const string Name = "Views";

    /// <summary>
    /// 表示したダイアログのタイトル
    /// </summary>
    public static List<string> Alerts { get; } = new();

    /// <summary>
    /// ダイアログで Accept を押すか
    /// </summary>
    public static bool AlertAnswer { get; set; } = true;

    /// <summary>
    /// WebView で実行した JavaScript
    /// </summary>
    public static List<string> Scripts { get; } = new();

    private static IMauiContext context;

    private static readonly Essentials essentials = new();

    /// <summary>
    /// 準備（記録を消し、プラットフォームの実装を入れ直す。他のテストが入れ替えていることがあるため毎回）
    /// </summary>
    public static void Init()
    {
        Alerts.Clear();
        Scripts.Clear();
        AlertAnswer = true;
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        Set(typeof(MainThread), "SetCustomImplementation", new Func<bool>(() => true), new Action<Action>(action => action()));
        Set(typeof(AppInfo), "SetCurrent", essentials);
        Set(typeof(Connectivity), "SetCurrent", essentials);
        Set(typeof(DeviceInfo), "SetCurrent", essentials);
        Set(typeof(SecureStorage), "SetDefault", essentials);
        if (context != null)
        {
            return;
        }
        var services = new ServiceCollection();
        services.AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert",
            (_, _) => (page, args) =>
            {
                Alerts.Add(args.Title);
                return Task.FromResult(AlertAnswer);
            });
        context = new MauiContext(services.BuildServiceProvider());
    }

    /// <summary>
    /// アプリのウィンドウにページを表示する（ハンドラーはウィンドウ、続いて各ページに付ける）
    /// </summary>
    public static Microsoft.Maui.Controls.Application Show(Page mainPage)
    {
        Init();
        var app = new Microsoft.Maui.Controls.Application { MainPage = mainPage };
        var window = (Window)((IApplication)app).CreateWindow(new ActivationState(context));
        var windowHandler = new TestWindowHandler();
        windowHandler.SetMauiContext(context);
        window.Handler = windowHandler;
        app.DescendantAdded += (_, e) => Attach(e.Element);
        Attach(mainPage);
        foreach (var page in ((IElementController)mainPage).LogicalChildren)
        {
            Attach(page);
        }
        return app;
    }

    /// <summary>
    /// ハンドラーを付ける
    /// </summary>
    public static void Attach(Element element)
    {
        if (element is VisualElement { Handler: null } view && (element is Page || element is WebView))
        {
            var handler = new TestViewHandler();
            handler.SetMauiContext(context);
            view.Handler = handler;
        }
    }

    /// <summary>
    /// 条件が満たされるまで待つ（5 秒で失敗）
    /// </summary>
    public static void WaitUntil(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(5);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "timed out");
            Thread.Sleep(10);
        }
    }

    private static void Set(Type type, string method, params object[] args)
    {
        type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, args);
    }

    /// <summary>
    /// その場で実行するディスパッチャー
    /// </summary>
    private sealed class InlineDispatcher : IDispatcher, IDispatcherProvider
    {
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
        public IDispatcher GetForCurrentThread() => this;
    }

    /// <summary>
    /// ウィンドウのハンドラー（プラットフォームの窓は無い）
    /// </summary>
    private sealed class TestWindowHandler : WindowHandler
    {
        protected override object CreatePlatformElement() => new object();
    }

    /// <summary>
    /// ページと WebView のハンドラー: ナビゲーション要求にはすぐ完了を返し、JavaScript は記録して返答なし
    /// </summary>
    private sealed class TestViewHandler : ViewHandler<IView, object>
    {
        private static readonly CommandMapper<IView, TestViewHandler> Commands = new(ViewCommandMapper)
        {
            ["RequestNavigation"] = (_, view, args) =>
                ((IStackNavigation)view).NavigationFinished(((NavigationRequest)args).NavigationStack),
            ["EvaluateJavaScriptAsync"] = (_, _, args) =>
            {
                var request = (EvaluateJavaScriptAsyncRequest)args;
                lock (Scripts)
                {
                    Scripts.Add(request.Script);
                }
                request.TrySetResult(null);
            },
        };

        public TestViewHandler() : base(ViewMapper, Commands) { }

        protected override object CreatePlatformView() => new object();
    }

    /// <summary>
    /// Essentials: アプリ 1.0.0、常に接続、Android 端末、メモリ上のセキュアストレージ
    /// </summary>
    private sealed class Essentials : IAppInfo, IConnectivity, IDeviceInfo, ISecureStorage
    {
        private readonly Dictionary<string, string> secure = new();

        public string PackageName => "jp.co.zenvilia.jukenkisoapp";
        string IAppInfo.Name => "JukenKisoApp";
        string IAppInfo.VersionString => "1.0.0";
        Version IAppInfo.Version => new(1, 0, 0);
        public string BuildString => "1";
        public void ShowSettingsUI() { }
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;

        public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
        public NetworkAccess NetworkAccess => NetworkAccess.Internet;
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }

        public string Model => "Test";
        public string Manufacturer => "Test";
        public string Name => "test";
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;

        public Task<string> GetAsync(string key) { lock (secure) return Task.FromResult(secure.GetValueOrDefault(key)); }
        public Task SetAsync(string key, string value) { lock (secure) secure[key] = value; return Task.CompletedTask; }
        public bool Remove(string key) { lock (secure) return secure.Remove(key); }
        public void RemoveAll() { lock (secure) secure.Clear(); }
    }
}
