/*
 * Extends WebView with a message event, a read-only bindable progress value and Android zoom
 * settings, plus constants for a user agent suffix and a message handler name. OnMessagePosted
 * raises MessageReceived with the text wrapped in event arguments. OnProgressUpdated stores its
 * value in Progress so bound views update. On Android, ViewExtensionRegistry maps this type to
 * ExWebViewHandler.
 */
using AndroidSpecific = Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using AndroidPlatform = Microsoft.Maui.Controls.PlatformConfiguration.Android;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// WebView拡張
/// </summary>
public class ExWebView : WebView, IDisposable
{
    #region インナークラス

    /// <summary>
    /// メッセージ受信イベント引数
    /// </summary>
    public class MassageReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        public MassageReceivedEventArgs(string message)
        {
            Message = message;
        }
    }

    #endregion インナークラス

    /// <summary>
    /// 進捗状況バインドプロパティ
    /// </summary>
    public static readonly BindableProperty ProgressProperty = ExBindableProperty.Create<ExWebView, double>(nameof(Progress), 0);

    #region インスタンス変数

    /// <summary>
    /// 受信イベント
    /// </summary>
    public event EventHandler<MassageReceivedEventArgs> MessageReceived;



    /// <summary>
    /// 追加ユーザーエージェント
    /// </summary>
    /// <remarks>エンコードが必要</remarks>
    public const string AdditionalUserAgent = "JukenKisoApp sakusuta";

    /// <summary>
    /// リスナー向けの登録名
    /// </summary>
    public const string MessageHandlerName = "jukenKisoApp";

    /// <summary>
    /// 進捗率
    /// </summary>
    public double Progress 
    { 
        // The setter is private, so outside code can change Progress only through
        // OnProgressUpdated; the value starts at 0.
        get => (double)GetValue(ProgressProperty);
        private set => SetValue(ProgressProperty, value);
    }

    /// <summary>
    /// 解放済みかどうか
    /// </summary>
    protected bool IsDisposed { get; private set; }

    #endregion インスタンス変数

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExWebView()
    {
    }

    #region 拡張機能

    /// <summary>
    /// 有効無効
    /// </summary>
    public bool AndroidZoomControlsEnabled
    {
        // These read and write the Android platform-specific WebView settings through
        // On<Android>(). The enabled flag turns zoom support on, while the displayed flag governs
        // the on-screen zoom buttons.
        get => AndroidSpecific.WebView.ZoomControlsEnabled(On<AndroidPlatform>());
        set => AndroidSpecific.WebView.SetEnableZoomControls(On<AndroidPlatform>(), value);
    }

    /// <summary>
    /// 表示制御
    /// </summary>
    public bool AndroidZoomControlsDisplayed
    {
        get => AndroidSpecific.WebView.ZoomControlsDisplayed(On<AndroidPlatform>());
        set => AndroidSpecific.WebView.SetDisplayZoomControls(On<AndroidPlatform>(), value);
    }

    #endregion 拡張機能

    /// <summary>
    /// メッセージ受信進捗通知
    /// </summary>
    /// <param name="message">受信メッセージ</param>
    public void OnMessagePosted(string message)
	{
		// Nothing is raised when no handler is subscribed; the message text is passed through as
		// given.
		MessageReceived?.Invoke(this, new MassageReceivedEventArgs(message));
	}

	/// <summary>
	/// 進捗状況受信
	/// </summary>
	/// <param name="progress">進捗率</param>
	public void OnProgressUpdated(double progress)
	{
		Progress = progress;
	}

    /// <summary>
    /// 解放
    /// </summary>
    /// <param name="disposing">解放イベント中</param>
    protected virtual void Dispose(bool disposing)
    {
        // Disposing only sets IsDisposed, once, and releases nothing else; subclasses can override
        // this to free their own resources.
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
