#if !ANDROID
namespace jp.co.zenvilia.JukenKisoApp.Services;

/// <summary>
/// Android 以外のアプリ内ブラウザサービス（Android は Platforms.Android.Services の実装を使う）
/// </summary>
public class InAppBrowserService : IInAppBrowserService
{
    /// <summary>
    /// ブラウザはアプリの外で開くため、閉じる操作はない
    /// </summary>
    public Task CloseInAppBrowser() => Task.CompletedTask;
}
#endif
