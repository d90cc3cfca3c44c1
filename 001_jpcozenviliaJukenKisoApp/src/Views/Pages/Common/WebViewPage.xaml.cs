/*
 * Hosts an in-app browser page that is closed with a modal pop. When IsInit is true it loads
 * InitUrl, and it can add a viewport tag after each load. It offers back, forward, reload, home
 * and close controls. Home returns to the option's URL, or to InitUrl when that is missing, and
 * both close and hardware back pop the modal. ScreenId comes from the modal options, and a page
 * view is logged on each resume only when that ID is non-empty.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;

/// <summary>
/// WebViewページ.
/// </summary>
public partial class WebViewPage : BasePage
{
    /// <summary>
    /// This is null whenever Option or its ModalOption is missing, and SendGA_DispPage then sends
    /// nothing.
    /// </summary>
    public override string ScreenId => this.Option?.ModalOption?.ScreenId;

    /// <summary>
    /// 外部ブラウザのオプション.
    /// </summary>
    public OpenUrlOption Option { get; set; }

    /// <summary>
    /// 初期表示url.
    /// </summary>
    public string InitUrl { get; set; }

    /// <summary>
    /// viewport調整の有効化.
    /// </summary>
    public bool IsViewportAdjustmentEnabled { get; set; } = false;

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public WebViewPage()
    {
        InitializeComponent();
    }

    /// <inheritdoc/>
    protected override bool OnBackButtonPressed()
    {
        CloseButton_Clicked(this, new EventArgs());
        // Returning true consumes the hardware back press, and the close handler pops the modal
        // instead of the default navigation running.
        return true;
    }

    /// <inheritdoc/>
    protected override void OnResume()
    {
        base.OnResume();

        // GA送信
        SendGA_DispPage();

        // InitUrl is loaded and the handler attached only when IsInit is true. Callers must
        // therefore set InitUrl and IsViewportAdjustmentEnabled before the page first resumes for
        // them to take effect.
        if (this.IsInit)
        {
            this.MainWebView.Source = new UrlWebViewSource
            {
                Url = this.InitUrl,
            };

            // WebView初期表示の実行（viewport調整含む）
            if (this.IsViewportAdjustmentEnabled)
            {
                // Navigated fires after every load, including those started by LoadUrl, Home,
                // reload and history moves, so each page gets the device-width viewport tag while
                // this is enabled.
                this.MainWebView.Navigated += (sender, e) =>
                {
                    TryInvoke(async () =>
                    {
                        string script = "var meta = document.createElement('meta');" +
                                        "meta.setAttribute('name', 'viewport');" +
                                        "meta.setAttribute('content', 'width=device-width,initial-scale=1.0');" +
                                        "document.getElementsByTagName('head')[0].appendChild(meta);";

                        await this.MainWebView.EvaluateJavaScriptAsync(script);
                    }, new TryInvokeOption(true, false, false, false, null, null, null, null));
                };
            }
        }
    }

    /// <summary>
    /// URLのロード.
    /// </summary>
    public void LoadUrl(string url)
    {
        // Other code can call this after display to replace the current page. Home still goes back
        // to Option.Url or InitUrl, not to the URL passed here.
        TryInvoke(() =>
        {
            this.MainWebView.Source = new UrlWebViewSource
            {
                Url = url,
            };
        }, new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    /// <summary>
    /// 戻るボタンクリック.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GoBackButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(() =>
        {
            // The CanGoBack check turns the button into a no-op when there is no history to return
            // to.
            if (this.MainWebView.CanGoBack)
            {
                this.MainWebView.GoBack();
            }
        }, new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    /// <summary>
    /// 進むボタンクリック.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GoForwardButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(() =>
        {
            // The CanGoForward check likewise ignores presses when there is nothing ahead in the
            // history.
            if (this.MainWebView.CanGoForward)
            {
                this.MainWebView.GoForward();
            }
        }, new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    /// <summary>
    /// 再読み込みボタンクリック.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ReloadButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(() =>
        {
            this.MainWebView.Reload();
        }, new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    /// <summary>
    /// Homeボタンクリック.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HomeButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(() =>
        {
            // With Option.Url set, Home loads it even if InitUrl differs. With Option or its Url
            // null, Home falls back to InitUrl.
            this.MainWebView.Source = new UrlWebViewSource
            {
                Url = this.Option?.Url ?? this.InitUrl,
            };
        }, new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    /// <summary>
    /// ✕ボタンクリック.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CloseButton_Clicked(object sender, EventArgs e)
    {
        // PopModalAsync removes the top modal page, so this page must have been pushed modally for
        // the close to dismiss it.
        TryInvoke(async () =>
        {
            // ポップアップを閉じる
            await this.Navigation.PopModalAsync();
        }, new TryInvokeOption(true, false, false, false, null, null, null, null));
    }

    /// <summary>
    /// 画面表示GA送信.
    /// </summary>
    private void SendGA_DispPage()
    {
        // A null or empty ID skips the event entirely, so pages opened without modal options log
        // nothing.
        if (!string.IsNullOrEmpty(this.ScreenId))
        {
            // 表示ページ
            var parameters = GoogleAnalyticsUtil.CreateParams(this.ScreenId);

            // JK003は「初回トライアル判定」
            if (string.Equals(this.ScreenId, nameof(Screens.JK003)))
            {
                // Only the JK003 screen gets first-trial parameters; terms opened from the
                // settings have already been agreed to, so this is never a first trial.
                GoogleAnalyticsUtil.AppendFirstTrialParams(parameters, firstTrial: false);
            }

            GoogleAnalyticsUtil.TrackEvent("display_page", parameters);
        }
    }
}
