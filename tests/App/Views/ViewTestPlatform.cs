/*
 * Supplies the minimal MAUI platform the view tests run on; the state is static, so the collection
 * definition stops those tests running in parallel. Init clears the recorded alerts and scripts,
 * installs an inline dispatcher and the host essentials, and builds once a MauiContext whose
 * DisplayAlert service records the title and answers with AlertAnswer. Show creates an Application
 * and window with a stub window handler, then attaches TestViewHandler to the main page, its
 * logical children and any descendant added later. TestViewHandler completes navigation requests
 * at once and records JavaScript, returning ScriptReply. WaitUntil polls a condition with a
 * five-second limit.
 */
using jp.co.zenvilia.JukenKisoApp.Host;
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
/// その場で実行するディスパッチャー、ホスト (stubs/Host) の Essentials、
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

    /// <summary>
    /// JavaScript の返答（Android と同じく、文字列の結果はエスケープされたまま。null: なし）
    /// </summary>
    public static string ScriptReply { get; set; }

    /// <summary>
    /// Built on the first Init and reused; later Init calls return before rebuilding, so the
    /// services registered below stay fixed for the whole test run.
    /// </summary>
    private static IMauiContext context;

    /// <summary>
    /// One essentials instance over a temporary folder, reinstalled on every Init with the new
    /// dispatcher; both callbacks do nothing.
    /// </summary>
    private static readonly HostEssentials essentials = new(Directory.CreateTempSubdirectory("view-tests").FullName, _ => { }, () => { });

    /// <summary>
    /// 準備（記録を消し、プラットフォームの実装を入れ直す。他のテストが入れ替えていることがあるため毎回）
    /// </summary>
    public static void Init()
    {
        Alerts.Clear();
        Scripts.Clear();
        ScriptReply = null;
        AlertAnswer = true;
        // A new dispatcher is created and installed before the early return, so every test gets a
        // fresh one even after the context exists.
        var dispatcher = new InlineDispatcher();
        DispatcherProvider.SetCurrent(dispatcher);
        essentials.Install(dispatcher);
        if (context != null)
        {
            return;
        }
        var services = new ServiceCollection();
        // Registered under this key so that DisplayAlert calls reach this delegate instead of a
        // real dialog.
        services.AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert",
            (_, _) => (page, args) =>
            {
                Alerts.Add(args.Title);
                // The task is already completed, so the awaiting caller continues inline with the
                // answer.
                return Task.FromResult(AlertAnswer);
            });
        context = new MauiContext(services.BuildServiceProvider());
    }

    /// <summary>
    /// アプリのウィンドウにページを表示する（ハンドラーはウィンドウ、続いて各ページに付ける）
    /// </summary>
    public static Microsoft.Maui.Controls.Application Show(Page mainPage)
    {
        // Show calls Init itself, so callers need no separate setup.
        Init();
        var app = new Microsoft.Maui.Controls.Application { MainPage = mainPage };
        // CreateWindow builds the window around MainPage; the window handler is set before any
        // page receives its own handler.
        var window = (Window)((IApplication)app).CreateWindow(new ActivationState(context));
        var windowHandler = new TestWindowHandler();
        windowHandler.SetMauiContext(context);
        window.Handler = windowHandler;
        // Subscribing here means pages pushed later, such as the PushAsync in the BasePage tests,
        // also get a handler.
        app.DescendantAdded += (_, e) => Attach(e.Element);
        Attach(mainPage);
        // The logical children of a navigation page include its root page, which is attached here
        // too.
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
        // Only pages and WebViews that lack a handler get one; other elements and views that
        // already have a handler are left alone, so a repeated Attach changes nothing.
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
        // UTC keeps local clock changes from moving the deadline.
        var deadline = DateTime.UtcNow.AddSeconds(5);
        while (!condition())
        {
            // Assert.True throws with "timed out" once the deadline passes, failing the test from
            // inside the loop.
            Assert.True(DateTime.UtcNow < deadline, "timed out");
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// その場で実行するディスパッチャー
    /// </summary>
    internal sealed class InlineDispatcher : IDispatcher, IDispatcherProvider
    {
        /// <summary>
        /// Reports that no dispatch is needed, and Dispatch runs the action synchronously on the
        /// calling thread.
        /// </summary>
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        /// <summary>
        /// The delay is ignored; the action runs immediately.
        /// </summary>
        public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);
        /// <summary>
        /// Timers are not supported, so any code that creates one throws.
        /// </summary>
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
        public IDispatcher GetForCurrentThread() => this;
    }

    /// <summary>
    /// ウィンドウのハンドラー（プラットフォームの窓は無い）
    /// </summary>
    private sealed class TestWindowHandler : WindowHandler
    {
        /// <summary>
        /// A placeholder object stands for the native window, since none exists.
        /// </summary>
        protected override object CreatePlatformElement() => new object();
    }

    /// <summary>
    /// ページと WebView のハンドラー: ナビゲーション要求にはすぐ完了を返し、JavaScript は記録して ScriptReply を返す
    /// </summary>
    private sealed class TestViewHandler : ViewHandler<IView, object>
    {
        /// <summary>
        /// Starts from ViewCommandMapper so the default commands remain; these two entries override
        /// navigation and script evaluation.
        /// </summary>
        private static readonly CommandMapper<IView, TestViewHandler> Commands = new(ViewCommandMapper)
        {
            ["RequestNavigation"] = (_, view, args) =>
                ((IStackNavigation)view).NavigationFinished(((NavigationRequest)args).NavigationStack),
            ["EvaluateJavaScriptAsync"] = (_, _, args) =>
            {
                // Scripts is locked because evaluation may happen on another thread while a test
                // reads the list.
                var request = (EvaluateJavaScriptAsyncRequest)args;
                lock (Scripts)
                {
                    Scripts.Add(request.Script);
                }
                // Completes the awaiting script call with ScriptReply, which is null right after
                // Init.
                request.TrySetResult(ScriptReply);
            },
        };

        /// <summary>
        /// ViewMapper handles properties; Commands handles the navigation and script requests
        /// above.
        /// </summary>
        public TestViewHandler() : base(ViewMapper, Commands) { }

        protected override object CreatePlatformView() => new object();
    }
}
