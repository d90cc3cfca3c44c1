/*
 * Shows the terms of use in a web view and lets the user agree or decline. Each resume logs a page
 * view, and when IsInit is true the page loads the configured terms URL and hooks a handler that
 * adds a viewport tag after each load. Declining, by button or hardware back, sends a logout
 * event, logs out and returns to the splash page. Agreeing records the terms version and refreshes
 * the app config, then opens user setup or the main tabs depending on whether user info was ever
 * set.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Common
{
    /// <summary>
    /// 利用規約同意画面.
    /// </summary>
    public partial class TermsOfUseAgreePage : BasePage
    {
        /// <summary>
        /// Page-view and logout events are tagged with this name, and WebViewPage compares its own
        /// ScreenId against the same enum name to decide when to add first-trial parameters.
        /// </summary>
        public override string ScreenId => Screens.JK003.ToString();

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public TermsOfUseAgreePage()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        protected override bool OnBackButtonPressed()
        {
            // Back counts as declining: returning true consumes the press, so the page is not
            // simply popped, and the logout and splash return run instead.
            NotAgreeButton_Clicked(this, new EventArgs());
            return true;
        }

        /// <inheritdoc/>
        protected override void OnResume()
        {
            base.OnResume();

            // GA送信
            SendGA_DispPage();

            // Setting the source and adding the handler depend on IsInit, so a resume with IsInit
            // false neither reloads the terms nor adds another Navigated handler.
            if (IsInit)
            {
                this.MainWebView.Source = new UrlWebViewSource
                {
                    Url = TermsOfUseConfigManager.Instance.Url,
                };

                // WebView初期表示の実行（viewport調整含む）
                this.MainWebView.Navigated += (sender, e) =>
                {
                    // Navigated fires after each completed load, so every page the view shows gets
                    // a viewport meta tag in its head that lays it out at device width with scale
                    // 1.0.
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

        /// <summary>
        /// 同意しないボタンクリック.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotAgreeButton_Clicked(object sender, EventArgs e)
        {
            this.TryInvoke(
                async () =>
                {
                    // GA送信
                    SendGA_Disagree();

                    // Logout is awaited before the stack is unwound to the splash page, so the
                    // navigation only happens once the logout has finished.
                    await LogoutAsync();
                    await PopToSplashPageAsync();
                },
                new TryInvokeOption(true, false, false, true, null, null, null, null));
        }

        /// <summary>
        /// 同意する＆閉じるボタンクリック.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgreeButton_Clicked(object sender, EventArgs e)
        {
            // The read version is saved first, so the app config refresh, the user-info check and
            // either destination all run only after the agreement has been recorded.
            this.TryInvoke(
                option: new TryInvokeOption(true, true, false, true, null, null, null, null),
                action: async () =>
                {
                    // データ更新
                    await UserSettingModel.Instance.UpdateTermsOfUseReadVersion();

                    // アプリ情報取得
                    await AppStateModel.Instance.UpdateAppConfigAsync();

                    // ユーザ情報が取得実績の無い場合、ユーザ情報設定画面へ
                    if (!await UserSettingModel.Instance.IsAlreadySetUserInfoAsync())
                    {
                        // Display items are loaded into the view model before the push, so
                        // UserSettingPage opens in Init mode with its items already filled.
                        var viewModel = new SettingDisplayItemViewModel();
                        await viewModel.LoadDisplayItemsAsync(UserSettingModel.Instance);

                        // ユーザ情報設定画面
                        await this.Navigation.PushAsync(new UserSettingPage
                        {
                            LaunchMode = UserSettingPage.UserSettingLaunchMode.Init,
                            ViewModel = viewModel,
                        });
                    }
                    else
                    {
                        // GA共通用パラメータ設定
                        GoogleAnalyticsUtil.SetUserInfoProperty(
                            bunriCd: UserSettingModel.Instance.BunriCd,
                            univCourseCd: UserSettingModel.Instance.UnivCourseCd,
                            univCd: UserSettingModel.Instance.UnivCd,
                            univShortName: UserSettingModel.Instance.UnivName,
                            gakubuCd: UserSettingModel.Instance.GakubuCd,
                            gakubuShortName: UserSettingModel.Instance.GakubuName);

                        // Analytics user properties, including the StudyCast connection state, are
                        // set before MainTabbedPage is pushed.
                        GoogleAnalyticsUtil.SetStudyCastConnectProperty(studyCastConnect: StudyCastModel.Instance.IsConnecting);

                        // メイン画面
                        await this.Navigation.PushAsync(new MainTabbedPage());
                    }
                });
        }

        /// <summary>
        /// 表示画面GA送信.
        /// </summary>
        private void SendGA_DispPage()
        {
            // 表示ページ
            var parameters = GoogleAnalyticsUtil.AppendFirstTrialParams(GoogleAnalyticsUtil.CreateParams(this.ScreenId), !UserSettingModel.Instance.IsAlreadyReadTermsOfUse());
            // The first-trial flag is true while the terms are not yet marked as read. Because
            // this runs on resume, before any agreement, it reflects the state at the moment the
            // page is displayed.
            GoogleAnalyticsUtil.TrackEvent("display_page", parameters);
        }

        /// <summary>
        /// 規約同意取消GA送信.
        /// </summary>
        private void SendGA_Disagree()
        {
            // ログアウト（アプリ）
            var parameter = GoogleAnalyticsUtil.CreateParams(this.ScreenId);

            // The logout event is sent before LogoutAsync runs, so it is recorded while the
            // session is still in place.
            GoogleAnalyticsUtil.TrackEvent("logout_app", parameter);
        }
    }
}
