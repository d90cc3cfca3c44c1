#if ANDROID
using Android.OS;
#endif
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Utils;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
// ReSharper disable UseConfigureAwait

#pragma warning disable CS4014

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

public class BasePage : ExContentPage
{
    public static bool UseVerboseLog { get; set; } = false;
    
    protected KzemiDebugger Debugger;
    public virtual string ScreenId { get; }
    
    protected bool EnableAndroidBackButtonPressed = false;
    
    public BasePage()
    {
        Debugger = KzemiDebugger.Get(this);
        On<iOS>().SetUseSafeArea(true);
        On<iOS>().SetPrefersStatusBarHidden(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.StatusBarHiddenMode.False);
        On<iOS>().SetModalPresentationStyle(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle.FullScreen);
        BackgroundColor = Colors.White;
    }

    /// <summary>
    /// The back button is blocked entirely unless a page opts in. Even then it stays blocked while
    /// a guarded TryInvoke is running.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // [戻る]ボタン押下を抑止しない場合のみ
        if (EnableAndroidBackButtonPressed)
        {
            // WebView表示中は[戻る]ボタン押下を抑止する
            if (IsTryInvokeRunning)
            {
                return true;
            }
            
            return base.OnBackButtonPressed();
        }
        // [戻る]ボタン押下を抑止する場合
        else
        {
            return true;
        }
    }

    protected override void OnResume()
    {
        base.OnResume();
    }

    protected override void OnSleep()
    {
        base.OnSleep();
    }

    /// <summary>
    /// Both steps always run. With throwIfError false, failures in log flushing or analytics reset
    /// do not stop the auth logout.
    /// </summary>
    public async Task LogoutAsync(bool throwIfError = false)
    {
        try
        {
            // CheckNetwork(true) comes first so that when offline the log flush is skipped and
            // only the auth logout is attempted.
            BaseModel.CheckNetwork(true);
            await LogModel.Instance.ToggleAutoLoggingEnabledAsync(false);
            await LogModel.Instance.SendRemainingLogAsync();
            GoogleAnalyticsUtil.SetUserProperty(null, null);
            GoogleAnalyticsUtil.SetUserInfoProperty(null, null, null, null, null, null);
            GoogleAnalyticsUtil.SetStudyCastConnectProperty(false);
        }
        catch (Exception ex)
        {
            if (throwIfError)
            {
                throw;
            }
            AppCenterUtil.TrackError(ex);
        }

        try
        {
            await MemberAuthStateModel.Instance.LogoutAsync(throwIfError);
        }
        catch (Exception ex)
        {
            if (throwIfError)
            {
                throw;
            }
            AppCenterUtil.TrackError(ex);
        }
    }

    // モーダルをすべて閉じてルートページまで戻る
    public async Task PopToSplashPageAsync(bool throwIfError = false)
    {
        // Navigation must happen on the UI thread. Clearing the launch state first keeps the
        // splash page from replaying a pending launch.
        await Dispatcher.DispatchAsync(async () =>
        {
            try
            {
                AppLauncherModel.Instance.SetLaunchState(AppLauncherModel.LaunchState.None);
                if (Microsoft.Maui.Controls.Application.Current?.MainPage is BaseNavigationPage baseNavigationPage)
                {
                    // Modals are popped before the stack, because the root navigation page cannot
                    // pop while a modal covers it.
                    await (baseNavigationPage.CurrentPage?
                        .Navigation?.PopAllModalAsync());
                    await (baseNavigationPage.CurrentPage?.Navigation?.PopToRootAsync());
                }
            }
            catch (Exception ex)
            {
                if (throwIfError)
                {
                    throw;
                }
                AppCenterUtil.TrackError(ex);
            }
        });
    }

    // Uri を生成してWebBrowserで開く
    public async Task OpenUrlAsync(string url, bool useSso = false /* SSOが必要なら true */, bool useSwitch = false /*おためしモードが必要な場合は true*/)
    {
        await OpenUrlAsync(new OpenUrlOption { Url = url, SsoFlg = useSso ? "1" : "0", SwitchFlg = useSwitch ? "1" : "0" , OpenType = "8" });
    }

    public async Task OpenUrlAsync(OpenUrlOption option)
    {
        var url = option.Url;
        // The switch URL is resolved before SSO so that the final target is what gets signed.
        if (string.Equals(option.SwitchFlg, "1"))
        {
            url = AppConfigManager.Instance.TargetVersion.GetMemberSiteSwitchUrl(url);
        }

        // An empty URL is never sent for SSO. With no matching OpenType nothing opens.
        if (!string.IsNullOrEmpty(url) && string.Equals(option.SsoFlg, "1"))
        {
            url = await KzemiApi.Auth.CreateSsoUrlAsync(url);
        }
        
        switch (option.OpenType)
        {
            // 外部ブラウザで開く
            case "0":
            {
                await Browser.OpenAsync(url, BrowserLaunchMode.External);
                break;
            }
            // webview開く
            case "1":
            {
                // The option is passed on so the web view page can read its modal settings.
                // AdjustViewport must be exactly "1" to enable adjustment.
                var webViewPage = new Common.WebViewPage { Option = option, InitUrl = url };
                webViewPage.Title = option?.ModalOption?.Title ?? string.Empty;
                webViewPage.IsViewportAdjustmentEnabled = string.Equals(option?.ModalOption?.AdjustViewport,"1");
                
                await Navigation.PushModalAsync(new BaseNavigationPage(webViewPage));
                break;
            }
            // アプリ内ブラウザで開く
            case "8":
            {
                await Browser.OpenAsync(url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = AppColor.White,
                    PreferredControlColor = AppColor.PrimaryRed,
                });

                // This short pause lets the browser come up before callers continue.
                await Task.Delay(250);
                break;
            }
        }
    }

    /// <summary>
    /// TryInvoke 実行中の場合は true を返し，そうでなければ false を返します．
    /// </summary>
    public bool IsTryInvokeRunning { get; private set; } = false;
    
    /// <summary>
    /// 一時UIの非表示処理をスキップするかどうかを示す値を取得、設定します。
    /// </summary>
    protected bool SkipHideLoading { get; private set; } = false;

    /// <summary>
    /// 投げられた一つオプションなしの処理を適切なスレッドで呼び出す処理です。
    /// </summary>
    /// <param name="action">
    /// 本来実行したい処理です。
    /// </param>
    public void TryInvoke(Action action)
    {
        TryInvoke(action, TryInvokeOption.None);
    }
    
    /// <summary>
    /// 投げられた処理を適切なスレッドで呼び出す処理です。
    /// </summary>
    /// <param name="action">
    /// 本来実行したい処理です。
    /// </param>
    /// <param name="option">
    /// try-invoke の動作オプションです。
    /// </param>
    public void TryInvoke(Action action, TryInvokeOption option)
    {
        // The guard is checked and set synchronously before dispatch, so a second tap while the
        // first call is queued or running is dropped silently.
        if (option.PreventOtherInvoke)
        {
            if (IsTryInvokeRunning)
            {
                return;
            }
            IsTryInvokeRunning = true;
        }
        // The indicator is shown before the main-thread hop so it appears at once. It is hidden in
        // the finally block unless a retry has taken it over.
        if (option.ShowLoading)
        {
            LoadingUtil.ShowLoading(option.LoadingMessage);
        }
        // The lambda is fire-and-forget, so callers never see exceptions or completion. They must
        // use OnFinish, OnError or OnDialogClosed instead.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            object? error = null;
            try
            {
                try
                {
                    if (option.CheckNetwork)
                    {
                        BaseModel.CheckNetwork();
                    }

                    // Only synchronous throws are caught here. Work started inside the Action
                    // without being awaited escapes this handling.
                    action?.Invoke();
                }
                catch (AppException ex)
                {
                    error = ex;
                }
                catch(Exception ex)
                {
                    error = ex;
                }
                switch (error)
                {
                    case AppException appException:
                    {
                        if (option.IgnoreError)
                        {
                            break;
                        }
                        await OnCatchExceptionAsync(action, appException, option);
                        break;
                    }
                    case Exception ex:
                    {
                        if (option.IgnoreError)
                        {
                            break;
                        }
                            
                        var screenNumber = "0000";
                        if (!string.IsNullOrEmpty(ScreenId))
                        {
                            // ScreenId must be at least 5 characters long or Substring throws, and
                            // that throw would escape into the finally block. For example, a
                            // ScreenId of "SC123XY" gives screen number "0123" and code
                            // "AE01-0123-2100".
                            screenNumber = $"0{ScreenId.Substring(2, 3)}";
                        }

                        var appEx = new AppException(ex, AppExceptionType.Unknown, $"AE01-{screenNumber}-2100", "none");
                        await OnCatchExceptionAsync(action, 
                            appEx, 
                            option);
                        break;
                    }
                }
            }
            finally
            {
                // OnFinish runs on every path, including before a queued retry executes. It can
                // therefore run once per attempt.
                if (option.OnFinish != null)
                {
                    await option.OnFinish();
                }

                if (option.ShowLoading)
                {
                    if (!SkipHideLoading)
                    {
                        LoadingUtil.HideLoading();
                    }
                    SkipHideLoading = false;
                }

                // Clearing here can also clear a flag that a retry has already set again, because
                // the retry is only queued on the main thread.
                if (option.PreventOtherInvoke)
                {
                    IsTryInvokeRunning = false;
                }
            }
        });
    }

    /// <summary>
    /// 投げられた一つオプションなしの処理を適切なスレッドで呼び出す処理です。
    /// </summary>
    /// <param name="action">
    /// 本来実行したい処理です。
    /// </param>
    public void TryInvoke(Func<Task> action)
    {
        TryInvoke(action, TryInvokeOption.None);
    }
    
    /// <summary>
    /// 投げられた処理を適切なスレッドで呼び出す処理です。
    /// </summary>
    /// <param name="action">
    /// 本来実行したい処理です。
    /// </param>
    /// <param name="option">
    /// try-invoke の動作オプションです。
    /// </param>
    public void TryInvoke(Func<Task> action, TryInvokeOption option)
    {
        if (option.PreventOtherInvoke)
        {
            if (IsTryInvokeRunning)
            {
                return;
            }
            IsTryInvokeRunning = true;
        }
        if (option.ShowLoading)
        {
            LoadingUtil.ShowLoading(option.LoadingMessage);
        }
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            object? error = null;
            try
            {
                try
                {
                    if (option.CheckNetwork)
                    {
                        BaseModel.CheckNetwork();
                    }

                    // A null action makes the await throw NullReferenceException, which is then
                    // reported as an unknown error.
                    await action?.Invoke();
                }
                catch (AppException ex)
                {
                    error = ex;
                }
                catch(Exception ex)
                {
                    error = ex;
                }
                switch (error)
                {
                    case AppException appException:
                    {
                        if (option.IgnoreError)
                        {
                            break;
                        }
                        await OnCatchExceptionAsync(action, appException, option);
                        break;
                    }
                    case Exception ex:
                    {
                        if (option.IgnoreError)
                        {
                            break;
                        }
                            
                        var screenNumber = "0000";
                        if (!string.IsNullOrEmpty(ScreenId))
                        {
                            screenNumber = $"0{ScreenId.Substring(2, 3)}";
                        }

                        var appEx = new AppException(ex, AppExceptionType.Unknown, $"AE01-{screenNumber}-2100", "none");
                        await OnCatchExceptionAsync(action, 
                            appEx, 
                            option);
                        break;
                    }
                }
            }
            finally
            {
                if (option.OnFinish != null)
                {
                    await option.OnFinish();
                }

                if (option.ShowLoading)
                {
                    if (!SkipHideLoading)
                    {
                        LoadingUtil.HideLoading();
                    }
                    SkipHideLoading = false;
                }

                if (option.PreventOtherInvoke)
                {
                    IsTryInvokeRunning = false;
                }
            }
        });
    }

    private async Task OnCatchExceptionAsync(Action action, AppException exception, TryInvokeOption option)
    {
        if (option.OnError != null)
        {
            // A handler returning true takes full ownership of the error. No refresh, tracking,
            // dialog or NextOperation action follows.
            var errorResult = await option.OnError(exception);
            if (errorResult)
            {
                return;
            }
        }
        
        // A session refresh is tried silently only on the first attempt. RetryCount is 0 there, so
        // a second UpdateSession failure falls through to the dialog and logout instead of
        // looping.
        if(string.Equals(exception.NextOperation, NextOperationType.UpdateSession) && option.RetryCount == 0)
        {
            var result = await MemberAuthStateModel.Instance.UpdateAuthSessionAsync(false);
            if (result)
            {
                // The retry runs as a new TryInvoke while this one is still inside its finally
                // path. The busy flag is cleared first so PreventOtherInvoke does not reject the
                // retry.
                if (option.PreventOtherInvoke)
                {
                    IsTryInvokeRunning = false;
                }
                if (option.ShowLoading)
                {
                    // The outer finally would hide the indicator that the retry is about to show
                    // again. This flag makes it skip one HideLoading call, and the flag is then
                    // reset there.
                    SkipHideLoading = true;
                }
                // The same option instance is reused, so the incremented count carries into the
                // retry and blocks a second silent session refresh.
                ++option.RetryCount;
                TryInvoke(action, option);
                return;
            }
        }

        var innerException = exception.InnerException;
        AppCenterUtil.TrackError(exception);
        var retry  =await DisplayErrorAlertAsync(exception);
        if (option.OnDialogClosed != null)
        {
            // Returning true from OnDialogClosed suppresses the NextOperation action chosen by the
            // exception.
            var retryResult = await option.OnDialogClosed(exception, retry);
            if (retryResult)
            {
                return;
            }
        }
        switch (exception.NextOperation)
        {
            case NextOperationType.UpdateSession:
            case NextOperationType.Login:
            {
                if (option.PreventOtherInvoke)
                {
                    IsTryInvokeRunning = false;
                }
                if (option.ShowLoading)
                {
                    SkipHideLoading = true;
                }
                // Logout and return to the splash page run as their own guarded invocation with a
                // network check. Errors there go through this same handler.
                TryInvoke(async () =>
                {
                    await LogoutAsync();
                    await PopToSplashPageAsync();
                }, new TryInvokeOption(preventOtherInvoke:true, showLoading:option.ShowLoading, ignoreError:false, checkNetwork:true));
                break;
            }
            case NextOperationType.Retry:
            {
                // Retry and Reboot act only when the user picked the accept button. A
                // single-button dialog always reports true.
                if (retry)
                {
                    if (option.PreventOtherInvoke)
                    {
                        IsTryInvokeRunning = false;
                    }
                    if (option.ShowLoading)
                    {
                        SkipHideLoading = true;
                    }
                    ++option.RetryCount;
                    TryInvoke(action, option);
                }
                break;
            }
            case NextOperationType.Reboot:
            {
                if (retry)
                {
                    if (option.PreventOtherInvoke)
                    {
                        IsTryInvokeRunning = false;
                    }
                    if (option.ShowLoading)
                    {
                        SkipHideLoading = true;
                    }
                    TryInvoke(async () =>
                    {
                        await PopToSplashPageAsync();
                    }, new TryInvokeOption(preventOtherInvoke:true, showLoading:option.ShowLoading, ignoreError:false, checkNetwork:true));
                }
                break;
            }
            case NextOperationType.UpdateApp:
            {
                // 誘導対象のURLがない場合はメッセージ表示のみ
                var updateUrl = AppConfigManager.Instance.AppConfig?.AppStoreUrl;
                if (string.IsNullOrEmpty(updateUrl))
                {
                    break;
                }
                // OpenType "0" forces the external browser so the store page opens outside the
                // app.
                await OpenUrlAsync(new OpenUrlOption { Url = updateUrl, OpenType = "0" /* 出力ブラウザで開くを固定値*/ });
                break;
            }
        }
    }

    private async Task OnCatchExceptionAsync(Func<Task> action, AppException exception, TryInvokeOption option)
    {
        if (option.OnError != null)
        {
            var errorResult = await option.OnError(exception);
            if (errorResult)
            {
                return;
            }
        }
        
        // This mirrors the Action overload above. Changes to the retry, refresh or logout flow
        // must be made in both.
        if(string.Equals(exception.NextOperation, NextOperationType.UpdateSession) && option.RetryCount == 0)
        {
            var result = await MemberAuthStateModel.Instance.UpdateAuthSessionAsync(false);
            if (result)
            {
                if (option.PreventOtherInvoke)
                {
                    IsTryInvokeRunning = false;
                }
                if (option.ShowLoading)
                {
                    SkipHideLoading = true;
                }
                ++option.RetryCount;
                TryInvoke(action, option);
                return;
            }
        }

        var innerException = exception.InnerException;
        AppCenterUtil.TrackError(exception);
        var retry  =await DisplayErrorAlertAsync(exception);
        if (option.OnDialogClosed != null)
        {
            var retryResult = await option.OnDialogClosed(exception, retry);
            if (retryResult)
            {
                return;
            }
        }
        switch (exception.NextOperation)
        {
            case NextOperationType.UpdateSession:
            case NextOperationType.Login:
            {
                if (option.PreventOtherInvoke)
                {
                    IsTryInvokeRunning = false;
                }
                if (option.ShowLoading)
                {
                    SkipHideLoading = true;
                }
                TryInvoke(async () =>
                {
                    await LogoutAsync();
                    await PopToSplashPageAsync();
                }, new TryInvokeOption(preventOtherInvoke:true, showLoading:option.ShowLoading, ignoreError:false, checkNetwork:true));
                break;
            }
            case NextOperationType.Retry:
            {
                if (retry)
                {
                    if (option.PreventOtherInvoke)
                    {
                        IsTryInvokeRunning = false;
                    }
                    if (option.ShowLoading)
                    {
                        SkipHideLoading = true;
                    }
                    ++option.RetryCount;
                    TryInvoke(action, option);
                }
                break;
            }
            case NextOperationType.Reboot:
            {
                if (retry)
                {
                    if (option.PreventOtherInvoke)
                    {
                        IsTryInvokeRunning = false;
                    }
                    if (option.ShowLoading)
                    {
                        SkipHideLoading = true;
                    }
                    TryInvoke(async () =>
                    {
                        await PopToSplashPageAsync();
                    }, new TryInvokeOption(preventOtherInvoke:true, showLoading:option.ShowLoading, ignoreError:false, checkNetwork:true));
                }
                break;
            }
            case NextOperationType.UpdateApp:
            {
                // 誘導対象のURLがない場合はメッセージ表示のみ
                var updateUrl = AppConfigManager.Instance.AppConfig?.AppStoreUrl;
                if (string.IsNullOrEmpty(updateUrl))
                {
                    break;
                }
                await OpenUrlAsync(new OpenUrlOption { Url = updateUrl, OpenType = "0" /* 出力ブラウザで開くを固定値*/ });
                break;
            }
        }
    }

    private async Task<bool> DisplayErrorAlertAsync(AppException exception)
    {
        return await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            var message = exception.Message ?? string.Empty;
            if (!string.IsNullOrEmpty(exception.ErrorCode))
            {
                message = new string[]
                {
                    message,
                    $"（エラーコード：{exception.ErrorCode}）"
                }.ToMultiLine();
            }

            // With no Accept text only a Cancel button is shown, so closing the dialog still
            // counts as retry.
            var retry = true;
            if (string.IsNullOrEmpty(exception.DialogInfo.Accept))
            {
                await DisplayAlert(exception.DialogInfo.Title, message, exception.DialogInfo.Cancel);
            }
            else
            {
                retry = await DisplayAlert(exception.DialogInfo.Title, message, exception.DialogInfo.Accept, exception.DialogInfo.Cancel);
            }

            return retry;
        });
    }
    
    protected void HideKeyboard()
    {
#if ANDROID
        try
        {
            // CurrentActivity can be null before an activity is attached. The catch keeps that
            // from crashing the caller.
            if (Platform.CurrentActivity.CurrentFocus != null)
            {
                Platform.CurrentActivity.HideKeyboard(Platform.CurrentActivity.CurrentFocus);
            }
        }
        catch (Exception ex)
        {
            AppCenterUtil.TrackError(ex);
        } 
#endif
    }

    public virtual void SetUserKeyToAws()
    {
        Func<Task> runAsync = SetUserKeyToAwsAsync;
        var option = new TryInvokeOption(preventOtherInvoke:true, showLoading:true, ignoreError:false, checkNetwork:true);
        TryInvoke(runAsync, option);
    }

    protected async Task SetUserKeyToAwsAsync()
    {
        // クエリパラメータにuserKeyが設定されていた場合、設定する。
        if(AppLauncherModel.Instance.TryGetParam("userKey", out var userKey))
        {
            // ブラウザを閉じてから実行
            await InAppBrowserUtil.CloseInAppBrowser();
            
            // アプリの状態を更新する
            await AppStateModel.Instance.UpdateAppConfigAsync(false);
            // ユーザーキーをAWSに送信する
            await StudyCastModel.Instance.SetUserKeyAsync(userKey);
            
            // キーを削除しないと無限回実行されてしまう
            AppLauncherModel.Instance.RemoveParam("userKey");
            
            // This is reached only when every step above succeeded. A failure skips RemoveParam,
            // so the link is retried on the next call.
            await DisplayAlert("", "連携が完了しました", "OK");
        }
    }
}
