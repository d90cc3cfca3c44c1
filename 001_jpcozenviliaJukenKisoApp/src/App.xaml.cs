/*
 * Starts the app on a splash page inside a navigation page and hooks each window's activation and
 * deactivation. The current page gets a resume or sleep notice, and a foreground or background log
 * entry is pooled. On deactivation the pooled log is then stored on a background task, so the
 * handler does not wait for it.
 */
using System.Net.Http.Json;

using Microsoft.Maui.Platform;

using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;

using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.JukenKisoApp;

public partial class App : Microsoft.Maui.Controls.Application
{
    protected KzemiDebugger Debugger;


    public App()
    {
        this.Debugger = KzemiDebugger.Get(this);

        this.InitializeComponent();

        // The splash page is wrapped in a navigation page so that the window handlers below can
        // find the current page through its navigation stack.
        this.MainPage = new BaseNavigationPage(new SplashPage());
    }

    protected override Microsoft.Maui.Controls.Window CreateWindow(Microsoft.Maui.IActivationState activationState)
    {
        Microsoft.Maui.Controls.Window window = base.CreateWindow(activationState);

        // Handlers are attached to each window the framework creates through this override.
        window.Activated += OnWindowActivated;
        window.Deactivated += OnWindowDeactivated;

        return window;
    }

    private void OnWindowActivated(object sender, System.EventArgs e)
    {
        // With no main page or no current content page, the page notice is skipped but the log
        // entry below is still pooled.
        if ((this.MainPage != null) && this.MainPage.Navigation.TryGetCurrentPage(out ContentPage currentPage))
        {
            if (currentPage is BasePage basePage)
            {
                // DBログ記録のために存在する"app_state"の値"opened"を記録のために通知する処理を終了処理の前に確実に1回は呼び出すように最初に呼び出しておく
                basePage.InvokeOnResume(isApp: true);
            }
        }

        // アプリケーションのフォアグラウンド化のログを記録
        LogModel.Instance.Pool(
            screenId: "JK000",
            action: "DISP",
            @object: "foreground");
    }

    private void OnWindowDeactivated(object sender, System.EventArgs e)
    {
        if ((this.MainPage != null) && this.MainPage.Navigation.TryGetCurrentPage(out ContentPage currentPage))
        {
            if (currentPage is BasePage basePage)
            {
                // DBログ記録のために存在する"app_state"の値"closed"を記録のために通知する処理を終了処理の前に確実に1回は呼び出すように最初に呼び出しておく
                basePage.InvokeOnSleep(isApp: true);
            }
        }

        // アプリケーションのバックグラウンド化のログを記録
        LogModel.Instance.Pool(
            screenId: "JK000",
            action: "DISP",
            @object: "background");

        // The task is discarded, so the handler returns at once and any failure while storing is
        // not seen here; the background entry is pooled before the store starts.
        _ = Task.Run(async () =>
        {
            await LogModel.Instance.StoreLogRecordAsync();
        });
    }
}
