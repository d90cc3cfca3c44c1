/*
 * Runs the member login screen and, after a successful login, picks the next page. Three bindable
 * properties hold the form state. MemberId and Password flow only from the page out to their
 * binding source, while IsAutoLogin binds both ways. The login handler goes through a fixed order
 * of steps: confirm auto-login, refresh the app config, log in, check approval, enable
 * auto-logging, set analytics properties, and send logs. It then pushes the terms page, the
 * initial user-setting page or the main tabs. Failures are routed to one error delegate, which
 * decides whether the typed password survives.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting;
using jp.co.zenvilia.KzemiApiClient.Exceptions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;

public partial class LoginPage : BasePage
{
    //====================================================================================================
    // BindableProperty
    //====================================================================================================
    public static readonly BindableProperty MemberIdProperty = ExBindableProperty.Create<LoginPage, string>(nameof(MemberId), string.Empty, BindingMode.OneWayToSource);
    /// <summary>
    /// OneWayToSource means values the page sets, such as the cleared password after an error, are
    /// pushed to the binding source, but source changes never flow back into the page.
    /// </summary>
    public static readonly BindableProperty PasswordProperty = ExBindableProperty.Create<LoginPage, string>(nameof(Password), string.Empty, BindingMode.OneWayToSource);
    /// <summary>
    /// TwoWay so the checkbox handler and the login confirmation dialog can both flip this value
    /// and keep the bound view in step.
    /// </summary>
    public static readonly BindableProperty IsAutoLoginProperty = ExBindableProperty.Create<LoginPage, bool>(nameof(IsAutoLogin), false, BindingMode.TwoWay);
    public string MemberId
    {
        get { return (string)GetValue(MemberIdProperty); }
        set { SetValue(MemberIdProperty, value); }
    }
    public string Password
    {
        get { return (string)GetValue(PasswordProperty); }
        set { SetValue(PasswordProperty, value); }
    }
    public bool IsAutoLogin
    {
        get { return (bool)GetValue(IsAutoLoginProperty); }
        set { SetValue(IsAutoLoginProperty, value); }
    }

    //====================================================================================================
    // プロパティ
    //====================================================================================================
    /// <summary>
    /// 画面ID
    /// </summary>
    public override string ScreenId { get { return "JK002"; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public LoginPage()
    {
        InitializeComponent();
    }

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
    }

    //====================================================================================================
    // イベントハンドラ
    //====================================================================================================

    /// <summary>
    /// チェックボックスのクリックイベントハンドラです。
    /// </summary>
    /// <param name="sender">イベント発火元オブジェクト</param>
    /// <param name="e">イベント引数</param>
    private void ToggleAutoLogin_Clicked(object sender, EventArgs e)
    {
        // チェックボックスの状態を入れ替える
        TryInvoke(() => IsAutoLogin = !IsAutoLogin, new TryInvokeOption(true, false, false, false));
    }

    /// <summary>
    /// ログインボタンのクリックイベントハンドラです。
    /// </summary>
    private void LoginButton_Clicked(object sender, EventArgs e)
    {
        // Every exception from the body lands in the delegate below, including the approval
        // failure built further down. That one carries NextOperation "none", so the password is
        // cleared. Only an AppException whose NextOperation is "retry" keeps it. Exceptions of any
        // other type leave the password as typed.
        TryInvoke(async () =>
        {
            // 「自動ログインを使用しない」を選択されている場合
            // 「次回からは自動ログインしますか」と確認して、「する」の場合はONにする
            if (!IsAutoLogin)
            {
                // DisplayAlert returns true only when the accept button is chosen, so the dialog
                // can turn auto-login on but never off.
                if (await DisplayAlert("確認", "次回から自動ログインしますか？\u00A0\n「する」を押すと、会員番号・パスワードの入力が省略できます。", "する", "しない"))
                {
                    // Set before LoginAsync, so the answer is passed into the login call and is
                    // also read later by the analytics and pool log helpers.
                    IsAutoLogin = true;
                }
            }

            // キーボードを隠す
            HideKeyboard();

            // アプリケーション状態モデル：アプリケーション設定更新
            await AppStateModel.Instance.UpdateAppConfigAsync();

            // 会員認証状態モデル：ログインする
            await MemberAuthStateModel.Instance.LoginAsync(MemberId, Password, IsAutoLogin);

            // 会員認証状態モデル：このユーザに承認・許可されているか
            bool result = await MemberAuthStateModel.Instance.CheckApprovalAsync();

            // エラー：認証エラー
            if (!result)
                throw new AppException("認証エラー", "お客様の会員番号ではご利用いただけません。", AppExceptionType.Normal, "AE01-0002-0002", "none");

            // ログモデル：トグル：自動ログ機能
            await LogModel.Instance.ToggleAutoLoggingEnabledAsync(true);

            // GA カスタムユーザープロパティ設定
            GoogleAnalyticsUtil.SetUserProperty(MemberAuthStateModel.Instance.MemberId, MemberAuthStateModel.Instance.Line);

            // GAログ
            SendGA_Login();

            // プールログ送信
            PoolLog_Login();

            // 起動状態モデル：起動状態を更新する
            AppLauncherModel.Instance.SetLaunchState(AppLauncherModel.LaunchState.Login);

            // ユーザー設定モデル：ユーザー設定を読み込み準備
            await UserSettingModel.Instance.LoadConfigAsync();

            // ユーザー設定モデル：利用規約内容について既読か
            if (!UserSettingModel.Instance.IsAlreadyReadTermsOfUse())
            {
                // 利用規約同意画面に遷移
                await Navigation.PushAsync(new TermsOfUseAgreePage() );
                // Returning here skips the user-info check, the user-info analytics properties and
                // the push of MainTabbedPage. The login analytics and pool logs above have already
                // been sent.
                return;
            }

            // ユーザー設定モデル：ユーザ情報を既に設定済みか？
            if (!await UserSettingModel.Instance.IsAlreadySetUserInfoAsync())
            {
                // 表示内容の初期読み込み
                var viewModel = new SettingDisplayItemViewModel();
                // Display items are loaded before the page is created, so UserSettingPage receives
                // a view model that is already filled.
                await viewModel.LoadDisplayItemsAsync(UserSettingModel.Instance);

                // Init launch mode marks this as first-time setup reached from login, rather than
                // an edit opened from elsewhere.
                await Navigation.PushAsync(new UserSettingPage() { LaunchMode = UserSettingPage.UserSettingLaunchMode.Init, ViewModel = viewModel });
                return;
            }

            // ユーザー設定モデル & スタディキャスト状態モデル：GA カスタム設定
            GoogleAnalyticsUtil.SetUserInfoProperty(UserSettingModel.Instance.BunriCd, UserSettingModel.Instance.UnivCourseCd, UserSettingModel.Instance.UnivCd, UserSettingModel.Instance.UnivName, UserSettingModel.Instance.GakubuCd, UserSettingModel.Instance.GakubuName);
            // Set only on the path that reaches the main tabs, after user info is known to exist.
            GoogleAnalyticsUtil.SetStudyCastConnectProperty(StudyCastModel.Instance.IsConnecting);

            // タブページ：初期表示画面へ遷移
            await Navigation.PushAsync(new MainTabbedPage());

        },
        new TryInvokeOption(true, true, false, true, null,
            // エラー処理用のデリゲート
            exception =>
            {
                // エラーが「再度ログインする」でない場合はパスワードを削除
                if (exception is AppException dataException && dataException.NextOperation != "retry")
                {
                    // パスワードを削除する
                    Password = string.Empty;
                }

                // エラーは握りつぶして上に上げない
                return Task.FromResult(true);
            }));
    }

    //====================================================================================================
    // イベントハンドラ
    //====================================================================================================
    /// <summary>
    /// ログインヘルプのクリックイベントハンドラです。
    /// </summary>
    /// <param name="sender">イベント発火元オブジェクト</param>
    /// <param name="e">イベント引数</param>
    private void LoginHelpButton_Clicked(object sender, EventArgs e)
    {
        // The URL is read from the loaded TargetVersion config each time the button is clicked, so
        // it follows the latest config update.
        TryInvoke(async () =>
        {
            // 外部ブラウザ　：　ログインヘルプの回答
            await OpenUrlAsync(new OpenUrlOption() { OpenType = "8", Url = AppConfigManager.Instance.TargetVersion.LoginHelpUrl, SsoFlg = "0", SwitchFlg = "0" });
        }, new TryInvokeOption(true, true, false, false));
    }

    /// <summary>
    /// ElectricLaw ボタンのクリックイベントハンドラです。
    /// </summary>
    /// <param name="sender">イベント発火元オブジェクト</param>
    /// <param name="e">イベント引数</param>
    private void ElectricLawButton_Clicked(object sender, EventArgs e)
    {
        // Uses the same open options as the login help link; only the URL taken from TargetVersion
        // differs.
        TryInvoke(async () =>
        {
            // 外部ブラウザ　：　ElectricLawUrl を開く
            await OpenUrlAsync(new OpenUrlOption() { OpenType = "8", Url = AppConfigManager.Instance.TargetVersion.ElectricLawUrl, SsoFlg = "0", SwitchFlg = "0" });
        }, new TryInvokeOption(true, true, false, false));
    }

    //====================================================================================================
    // プライベート
    //====================================================================================================

    //----------------------------------------------------------------------------------------------------
    /// <summary>
    /// ログイン時のプールログ送信
    /// </summary>
    private void PoolLog_Login()
    {
        // ログ用文字列辞書
        var dictionary = new Dictionary<string, string>()
        {
            { "auto_login", IsAutoLogin == true ? "1" : "0"},
        };

        // The result is ignored, so subject_cd is passed to Pool whether or not the launch
        // parameter exists. The other three codes become tags only when present; for example, with
        // auto-login on and only courseCd set, tags are auto_login "1" and course_cd.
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

        // Adds a "login" entry to the log pool under this screen's ID, with the launch referer and
        // the tags built above.
        LogModel.Instance.Pool(
            ScreenId,
            "BTDW",
            "login",
            subject_cd,
            referer: AppLauncherModel.Instance.Referer,
            tags: dictionary
        );
    }

    // GAログ「display_page」
    private void SendGA_DispPage()
    {
        // Sent on each OnResume, so returning to this page by Pop records another display_page
        // event.
        GoogleAnalyticsUtil.TrackEvent(
            "display_page",
            GoogleAnalyticsUtil.CreateParams(ScreenId!, 1));
    }
    // GAログ「login_app」
    private void SendGA_Login()
    {
        // Parameters are built inside-out: base screen params, then referer, then the auto-login
        // flag. Launch codes are added below only when TryGetParam finds them, unlike the pool
        // log, which always passes subject_cd.
        var parameters = GoogleAnalyticsUtil.AppendAutoLoginParams(GoogleAnalyticsUtil.AppendRefererParams( GoogleAnalyticsUtil.CreateParams(ScreenId, 1) , AppLauncherModel.Instance.Referer), IsAutoLogin);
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
        // Sent after the approval check, so rejected members never produce a login_app event.
        GoogleAnalyticsUtil.TrackEvent("login_app", parameters);
    }
}
