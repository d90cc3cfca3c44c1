/*
 * Startup page that shows the logo and then decides, without user input, where the app goes next.
 * Each OnResume recomputes the logo's top margin from the safe-area insets. It then runs the
 * startup chain: network check, config update, basic user config, push token, and session refresh.
 * Members without a valid session or without approval go to LoginPage. Approved members pass
 * through the same terms and user-info gates as manual login before reaching MainTabbedPage.
 * Auto-login logs are sent only at the end of that path.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting;
using jp.co.zenvilia.JukenKisoApp.ViewModels;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;

public partial class SplashPage : BasePage
{
    //====================================================================================================
    // Public メンバー変数
    //====================================================================================================
    public static readonly BindableProperty LogoMarginProperty = ExBindableProperty.Create<SplashPage, Thickness>(nameof(LogoMargin), Thickness.Zero, BindingMode.OneWay);

    /// <summary>
    /// レイアウト_ヘッダー部
    /// </summary>
    public Thickness LogoMargin
    {
        get { return (Thickness)GetValue(LogoMarginProperty); }
        set { SetValue(LogoMarginProperty, value); }
    }

    /// <summary>
    /// 画面ID
    /// </summary>
    public override string ScreenId { get { return "JK001"; } }

    //====================================================================================================
    // コンストラクタ
    //====================================================================================================
    public SplashPage()
    {
        InitializeComponent();
    }

    //====================================================================================================
    // OnResume
    //====================================================================================================

    /// <summary>
    /// OnResume イベントハンドラです。
    /// Pop で前画面に戻った際の onResume で呼ばれます。
    /// </summary>
    protected override void OnResume()
    {
        // 親元の OnResume 呼出
        base.OnResume();

        // GAログ
        SendGA_DispPage();

        // SafeAreaInsets：値を更新する
        ExSafeAreaInsets.Instance.SafeUpdate();
        // SafeAreaInsets：値が取得できている
        if (ExSafeAreaInsets.Instance.IsConfigured)
        {
            // Only the top edge is offset, so an inset Top of 47 gives Thickness(0, 47, 0, 0).
            // When insets are not configured, LogoMargin keeps its previous value, Thickness.Zero
            // on first display.
            LogoMargin = new Thickness(0, ExSafeAreaInsets.Instance.Top, 0, 0);
        }

        // Cleared before the startup chain starts, on every resume.
        AppLauncherModel.Instance.IsRebootRunning = false;

        // OnResume reruns this whole chain, so popping back to this page repeats every check and
        // navigation. The steps are ordered: config and basic user settings load before the
        // session refresh, and the full user settings load only after the session and approval
        // checks pass.
        TryInvoke(async () =>
        {    
            // タブが表示されるまで待機する
            await Task.Delay(100);

            // データモデルベース：ネットワーク接続状態を確認する
            BaseModel.CheckNetwork(retryOnly: true);

            // アプリケーション状態モデル：アプリケーション設定更新
            await AppStateModel.Instance.UpdateAppConfigAsync(true);

            // ユーザー設定モデル：ユーザー設定を読み込み準備
            await UserSettingModel.Instance.LoadConfigAsync(withUserSetting: false);

            // クラウドメッセージユーティリティ：FireBase Token 取得
            await CloudMessagingUtil.GetFireBaseTokenAsync();

            // 起動状態モデル：起動状態を更新する
            AppLauncherModel.Instance.SetLaunchState(AppLauncherModel.LaunchState.Splash);

            // 会員認証状態モデル：認証状態を更新する。
            if (!await MemberAuthStateModel.Instance.UpdateAuthSessionAsync(false))
            {
                // ログイン画面に遷移
                await Navigation.PushAsync(new LoginPage());
                // A failed session refresh sends the user to manual login; approval, logging and
                // settings loading are skipped.
                return;
            }

            // 会員認証状態モデル：このユーザに承認・許可されているか
            if (!await MemberAuthStateModel.Instance.CheckApprovalAsync())
            {
                // ログイン画面に遷移
                await Navigation.PushAsync(new LoginPage());
                // Same outcome as a failed session: a member without approval goes back to manual
                // login.
                return;
            }

            // ログモデル：トグル：自動ログ機能
            await LogModel.Instance.ToggleAutoLoggingEnabledAsync(true);

            // GA カスタムユーザープロパティ設定
            GoogleAnalyticsUtil.SetUserProperty(MemberAuthStateModel.Instance.MemberId, MemberAuthStateModel.Instance.Line);

            // 起動状態モデル：起動状態を更新する
            AppLauncherModel.Instance.SetLaunchState(AppLauncherModel.LaunchState.Login);

            // ユーザー設定モデル：ユーザー設定を読み込み
            await UserSettingModel.Instance.LoadUserSettingAsync();

            // ユーザー設定モデル：利用規約内容について既読か
            if (!UserSettingModel.Instance.IsAlreadyReadTermsOfUse())
            {
                // 利用規約同意画面に遷移
                await Navigation.PushAsync(new TermsOfUseAgreePage());
                // Returning here skips the user-info check and the user-info analytics. Unlike
                // LoginPage, no login analytics or pool log is sent on this path.
                return;
            }

            // ユーザー設定モデル：ユーザ情報を既に設定済みか？
            if (!await UserSettingModel.Instance.IsAlreadySetUserInfoAsync())
            {
                // 表示内容の初期読み込み
                var viewModel = new SettingDisplayItemViewModel();
                // The view model is filled before navigation so the setting page opens with its
                // display items ready.
                await viewModel.LoadDisplayItemsAsync(UserSettingModel.Instance);

                // Opened in Init mode, the same first-time setup that LoginPage uses for a member
                // with no user info.
                await Navigation.PushAsync(new UserSettingPage() { LaunchMode = UserSettingPage.UserSettingLaunchMode.Init, ViewModel = viewModel });
                return;
            }

            // ユーザー設定モデル & スタディキャスト状態モデル：GA カスタム設定
            GoogleAnalyticsUtil.SetUserInfoProperty(UserSettingModel.Instance.BunriCd, UserSettingModel.Instance.UnivCourseCd, UserSettingModel.Instance.UnivCd, UserSettingModel.Instance.UnivName, UserSettingModel.Instance.GakubuCd, UserSettingModel.Instance.GakubuName);
            // Runs only once both the terms and user-info gates have passed.
            GoogleAnalyticsUtil.SetStudyCastConnectProperty(StudyCastModel.Instance.IsConnecting);

            // GAログ
            SendGA_Login();

            // プールログ送信
            PoolLog_Login();

            // タブページ：初期表示画面へ遷移
            await Navigation.PushAsync(new MainTabbedPage());
        }, new TryInvokeOption(true, false, false, false));
    }

    //====================================================================================================
    // プライベート
    //====================================================================================================
    //----------------------------------------------------------------------------------------------------
    /// <summary>
    /// 自動ログイン時のプールログ送信
    /// </summary>
    private void PoolLog_Login()
    {
        // ログ用文字列辞書
        var dictionary = new Dictionary<string, string>();

        // The result is ignored, so subject_cd goes to Pool found or not. The other codes become
        // tags only when present, and no auto_login tag is added here.
        AppLauncherModel.Instance.TryGetParam("subjectCd", out string subject_cd);
        if (AppLauncherModel.Instance.TryGetParam("courseCd", out string course_cd))
        {
            dictionary.Add("course_cd", course_cd);
        }
        if (AppLauncherModel.Instance.TryGetParam("unitCd", out string unit_cd))
        {
            dictionary.Add("unit_cd", unit_cd);
        }
        if (AppLauncherModel.Instance.TryGetParam("subunitCd", out string subunit_cd))
        {
            dictionary.Add("subunit_cd", subunit_cd);
        }

        // ログモデル：プールログに追加する
        LogModel.Instance.Pool(
            ScreenId,
            "DISP",
            "autoLogin",
            subject: subject_cd,
            referer: AppLauncherModel.Instance.Referer,
            tags: dictionary
        );
    }

    // GAログ「display_page」
    private void SendGA_DispPage()
    {
        // Fires on every resume of the splash page, even when it then navigates away immediately.
        GoogleAnalyticsUtil.TrackEvent(
            "display_page",
            GoogleAnalyticsUtil.CreateParams(ScreenId!, 1));
    }
    // GAログ「login_app」
    private void SendGA_Login()
    {
        // Same event name as LoginPage's login event, but without auto-login params. Launch codes
        // are appended only when present.
        var parameters = GoogleAnalyticsUtil.AppendRefererParams(GoogleAnalyticsUtil.CreateParams(ScreenId, 1), AppLauncherModel.Instance.Referer);
        if (AppLauncherModel.Instance.TryGetParam("subjectCd", out string subject_cd))
        {
            GoogleAnalyticsUtil.AppendParams(parameters, "subject_cd", subject_cd);
        }
        if (AppLauncherModel.Instance.TryGetParam("courseCd", out string course_cd))
        {
            GoogleAnalyticsUtil.AppendParams(parameters, "course_cd", course_cd);
        }
        if (AppLauncherModel.Instance.TryGetParam("unitCd", out string unit_cd))
        {
            GoogleAnalyticsUtil.AppendParams(parameters, "unit_cd", unit_cd);
        }
        if (AppLauncherModel.Instance.TryGetParam("subunitCd", out string subunit_cd))
        {
            GoogleAnalyticsUtil.AppendParams(parameters, "subunit_cd", subunit_cd);
        }
        GoogleAnalyticsUtil.TrackEvent("login_app", parameters);
    }
}
