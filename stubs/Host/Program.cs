// Android プラットフォームの代役 (stubs/Host): 起動。電話では Android が MauiProgram.CreateMauiApp() を呼んで
// ページを出す。ここではヘッドレスのプラットフォーム (HostPlatform) がその役をし、画面は文字で出して
// 標準入力のコマンドで操作する (パイプできる)。
// 起動: dotnet run --project stubs/Host [-- --link URL | --notification]
//   環境変数 JUKENKISO_SERVER_URL (既定 http://127.0.0.1:5080): サーバー代役。JUKENKISO_DATA_DIR: データフォルダー。
using System.Text;

using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Http;

namespace jp.co.zenvilia.JukenKisoApp.Host;

/// <summary>
/// ホストの起動
/// </summary>
public static class Program
{
    /// <summary>
    /// コード中の固定ホスト (サーバー代役へ振り向ける)
    /// </summary>
    private static readonly string[] FixedHosts = { "https://appconfig.example/", "https://content.example/" };

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string link = args.SkipWhile(a => a != "--link").Skip(1).FirstOrDefault();
        var host = Start(onCreated: () => OnCreate(link, args.Contains("--notification")));
        host.Screen.Run(Console.In, Console.Out);
    }

    /// <summary>
    /// アプリを起動する (テストからも使う)。固定ホストをサーバー代役へ向け、アプリのコマンド
    /// (js / link / notification) を足す。
    /// </summary>
    /// <param name="dataDirectory">データフォルダー (null: 環境変数 JUKENKISO_DATA_DIR か一時フォルダー)</param>
    /// <param name="serverUrl">サーバー代役 (null: 環境変数 JUKENKISO_SERVER_URL か http://127.0.0.1:5080)</param>
    /// <param name="onCreated">前面に出る前にすること (起動リンクなど)</param>
    public static HostPlatform Start(string dataDirectory = null, Uri serverUrl = null, Action onCreated = null)
    {
        foreach (var url in FixedHosts)
        {
            HttpClientFactory.GetHttpClient(new Uri(url), forceOverwrite: true, new HostRedirectHandler(serverUrl ?? HostRedirectHandler.ServerUrl));
        }
        var host = HostPlatform.Start(MauiProgram.CreateMauiApp, dataDirectory, onCreated);
        host.Screen.Commands["js"] = json => host.Screen.VisibleViews<ExWebView>().First().OnMessagePosted(json);
        host.Screen.Commands["link"] = url => host.NewIntent(() => OnNewIntent(url));
        host.Screen.Commands["notification"] = _ => host.NewIntent(() => OnCreate(null, notification: true));
        return host;
    }

    /// <summary>
    /// MainActivity.OnCreate がすること: 起動 URL なら url_scheme、インテントに付加情報があれば
    /// 通知から、として起動元を記録する
    /// </summary>
    public static void OnCreate(string url, bool notification)
    {
        if (AppLauncherModel.Instance.IsAppLaunchUrl(url))
        {
            AppLauncherModel.Instance.SetLaunchReferer("url_scheme", url);
        }
        else if (notification)
        {
            AppLauncherModel.Instance.SetLaunchReferer("notification", null);
        }
    }

    /// <summary>
    /// MainActivity.OnNewIntent がすること: 起動 URL だけを見る
    /// </summary>
    private static void OnNewIntent(string url)
    {
        if (AppLauncherModel.Instance.IsAppLaunchUrl(url))
        {
            AppLauncherModel.Instance.SetLaunchReferer("url_scheme", url);
        }
    }
}
