namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// コンテンツページ拡張
/// </summary>
public class ExContentPage : ContentPage, IDisposable
{
    #region インスタンス変数

    /// <summary>
    /// OnAppearingが完了済み
    /// </summary>
    bool IsDoneFirstAppearing = false;

    /// <summary>
    /// 解放済みかどうか
    /// </summary>
    protected bool IsDisposed { get; private set; }

    /// <summary>
    /// 初期化中かどうか
    /// </summary>
    public bool IsInit { get; private set; } = true;

    /// <summary>
    /// 実行中かどうか
    /// </summary>
    public bool IsRunning { get; private set; } = false;

    #endregion インスタンス変数

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExContentPage()
    {
    }

    /// <summary>
    /// 再開処理
    /// </summary>
    protected virtual void OnResume()
    {
    }

    /// <summary>
    /// サスペンド処理
    /// </summary>
    protected virtual void OnSleep()
    {
    }

    /// <inheritdoc/>
    protected sealed override void OnAppearing()
    {
        base.OnAppearing();
        // Resume and sleep requests from outside are ignored until the page has been shown once.
        IsDoneFirstAppearing = true;
        InvokeOnResume();
    }

    /// <inheritdoc/>
    protected sealed override void OnDisappearing()
    {
        base.OnDisappearing();
        InvokeOnSleep();
    }

    /// <summary>
    /// OnResume呼び出し
    /// </summary>
    /// <param name="isApp">アプリのフォアグラウンド化からの呼出か</param>
    /// <remarks>
    /// ExTabbedPageと違い、モーダル表示中でも呼び出す（モーダル内のページは最初のOnResumeで内容を読み込むため）。
    /// </remarks>
    public void InvokeOnResume(bool isApp = false)
    {
        // IsRunning pairs OnResume and OnSleep, so a page appearing while the app comes back to the
        // foreground is resumed once.
        if (IsDoneFirstAppearing && IsRunning == false)
        {
            OnResume();
            IsRunning = true;
            // IsInit stays true during the first hook and turns false after it.
            IsInit = false;
        }
    }

    /// <summary>
    /// OnSleep呼び出し
    /// </summary>
    /// <param name="isApp">アプリのバックグラウンド化からの呼出か</param>
    public void InvokeOnSleep(bool isApp = false)
    {
        if (IsDoneFirstAppearing && IsRunning)
        {
            OnSleep();
            IsRunning = false;
            IsInit = false;
        }
    }

    /// <summary>
    /// 解放
    /// </summary>
    /// <param name="disposing">解放イベント中</param>
    protected virtual void Dispose(bool disposing)
    {
        if (IsDisposed == false)
        {
            IsDisposed = true;
        }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
