namespace jp.co.zenvilia.JukenKisoApp.Services;

/// <summary>
/// アプリ内ブラウザ（Custom Tabs 等）を操作するサービス
/// </summary>
public interface IInAppBrowserService
{
    /// <summary>
    /// 開いているアプリ内ブラウザを閉じてアプリを前面に戻す
    /// </summary>
    Task CloseInAppBrowser();
}
