/*
 * Runs the settings root screen. Each time the page resumes it sends a display event to Google
 * Analytics and to the log pool, then refreshes the app config and reloads the user config under a
 * loading indicator. Every button handler runs its work through TryInvoke with a TryInvokeOption.
 * The notice, study-method, feedback, user-setting and StudyCast handlers first await
 * UpdateAppConfigAsync and leave checkNetwork unset. The FAQ, guideline, terms and credit handlers
 * pass checkNetwork: false and open a URL read straight from a config manager. Logout asks for
 * confirmation, logs out and returns to the splash page.
 */
using System;
using System.Threading.Tasks;

using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;


using TryInvokeOption = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.TryInvokeOption;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting
{
    public partial class SettingRootPage : BasePage
    {
        /// <summary>
        /// Screen id shared by the log pool entry and by every Google Analytics parameter set built
        /// on this page.
        /// </summary>
        public override string ScreenId => "JK901";

        public SettingRootPage()
        {
            InitializeComponent();
        }

        #region Life Cycle
        /// <summary>
        /// OnResume runs on every return to this page, not only the first, so the display events
        /// and the config reload repeat each time.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // GA 送信
            SendGA_DispSettingPage();

            // ログ蓄積
            PoolLog_DispSettingPage();

            // The app config refresh is awaited before the user config reload starts, so the
            // reload runs only after the refresh has finished. If the refresh throws, the reload
            // does not run.
            TryInvoke(
                async () =>
                {
                    await AppStateModel.Instance.UpdateAppConfigAsync();
                    // Loads the configs after the app config refresh, with withUserSetting set so
                    // the user settings are read again along with them.
                    await UserSettingModel.Instance.LoadConfigAsync(withUserSetting: true);
                },
                option: new TryInvokeOption(showLoading: true));
        }
        #endregion

        #region LogMethod
        /// <summary>
        /// Pools a "DISP" action under this page's ScreenId.
        /// </summary>
        private void PoolLog_DispSettingPage()
        {
            LogModel.Instance.Pool(
                screenId: ScreenId,
                action: "DISP");
        }
        #endregion

        #region GA Method

        /// <summary>
        /// All events on this page start from CreateParams(ScreenId, 1). The in-app browser events
        /// below then add a target on top of it.
        /// </summary>
        private void SendGA_DispSettingPage()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "display_page",
                GoogleAnalyticsUtil.CreateParams(ScreenId, 1));

        }

        /// <summary>
        /// The four in-app browser handlers share the event name "select_inapp_browser" and differ
        /// only in the target string appended.
        /// </summary>
        private void SendGA_TransitionNotice()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "select_inapp_browser",
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
                    "notice"));
        }

        /// <summary>
        /// The first-trial flag is the negation of IsAlreadyReadLatestStudyMethod.
        /// StudyMethodButton_Clicked sends this event before it calls
        /// UpdateLatestStudyMethodReadVersion, so the flag reflects the read state before this tap.
        /// </summary>
        private void SendGA_TransitionStudyMethod()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "select_inapp_browser",
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.AppendFirstTrialParams(
                        GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
                        !UserSettingModel.Instance.IsAlreadyReadLatestStudyMethod()),
                    "study_method"));
        }

        private void SendGA_TransitionFAQ()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "select_inapp_browser",
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
                    "faq"));
        }

        private void SendGA_TransitionFeedback()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "select_inapp_browser",
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
                    "feedback"));
        }

        /// <summary>
        /// Logout event with the base parameters only, without a target.
        /// </summary>
        private void SendGA_Logout()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "logout_app",
                GoogleAnalyticsUtil.CreateParams(
                    ScreenId,
                    1));
        }
        #endregion

        #region EventMethod

        /// <summary>
        /// Refreshes the app config and loads a new SettingDisplayItemViewModel from
        /// UserSettingModel. It then opens UserSettingPage in Edit mode as a modal inside a
        /// BaseNavigationPage.
        /// </summary>
        private void UserSettingButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // サーバーから設定値の取得
                    await AppStateModel.Instance.UpdateAppConfigAsync();

                    // ユーザ設定 ページへ遷移
                    var viewModel = new SettingDisplayItemViewModel();
                    // The view model is fully loaded before the push, so the page is created with
                    // its display items already in place.
                    await viewModel.LoadDisplayItemsAsync(UserSettingModel.Instance);

                    // The page is wrapped in BaseNavigationPage so the modal has its own
                    // navigation stack.
                    await Navigation.PushModalAsync(
                        new BaseNavigationPage(new UserSettingPage()
                        {
                            LaunchMode = UserSettingPage.UserSettingLaunchMode.Edit,
                            ViewModel = viewModel
                        }));
                },
                option: new TryInvokeOption(
                    showLoading: true));
        }

        /// <summary>
        /// The GA event is sent before the config refresh is awaited. If the refresh throws, the
        /// event has already been recorded but the URL is never opened.
        /// </summary>
        private void NoticeButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // GA 送信
                    SendGA_TransitionNotice();
                    // サーバーから設定値の取得
                    await AppStateModel.Instance.UpdateAppConfigAsync();

                    // お知らせ ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "8",
                            Url = UserSettingModel.Instance.NoticeUrl,
                            SsoFlg = "1",
                            SwitchFlg = "0"
                        });
                },
                option: new TryInvokeOption(showLoading: true));
        }

        /// <summary>
        /// The handler runs in this order: GA event, config refresh, read-version update, then open
        /// the URL. The read-version update therefore comes after the first-trial flag has been
        /// taken.
        /// </summary>
        private void StudyMethodButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // GA 送信
                    SendGA_TransitionStudyMethod();
                    // サーバーから設定値の取得
                    await AppStateModel.Instance.UpdateAppConfigAsync();

                    // Records the latest study method as read before the page opens. If this call
                    // throws, the URL is not opened.
                    await UserSettingModel.Instance.UpdateLatestStudyMethodReadVersion();

                    // 学習の進め方 ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "8",
                            Url = UserSettingModel.Instance.StudyMethodUrl,
                            SsoFlg = "1",
                            SwitchFlg = "0"
                        });
                },
                option: new TryInvokeOption(showLoading: true));
        }

        /// <summary>
        /// Opens the StudyCast settings as a modal. StudyCastSettingPage closes itself with
        /// PopModalAsync.
        /// </summary>
        private void StudyCastButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // サーバーから設定値の取得
                    await AppStateModel.Instance.UpdateAppConfigAsync();


                    // StudyCast ページへ遷移
                    await Navigation.PushModalAsync(
                        new BaseNavigationPage(new StudyCastSettingPage()));
                },
                option: new TryInvokeOption(showLoading: true));
        }

        /// <summary>
        /// Does no config refresh. The URL comes from whatever TargetVersion AppConfigManager holds
        /// at this moment. SsoFlg is "0" here, unlike the notice and study-method pages, which pass
        /// "1".
        /// </summary>
        private void FaqButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // GA 送信
                    SendGA_TransitionFAQ();

                    // よくあるご質問 ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "8",
                            Url = AppConfigManager.Instance.TargetVersion.FaqUrl,
                            SsoFlg = "0",
                            SwitchFlg = "0"
                        });
                },
                option: new TryInvokeOption(showLoading: true, checkNetwork: false));
        }

        /// <summary>
        /// Same pattern as FAQ: no refresh, no network check, and the URL is taken from the current
        /// TargetVersion.
        /// </summary>
        private void ElectricLawButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // 電気通信事業ガイドライン ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "8",
                            Url = AppConfigManager.Instance.TargetVersion.ElectricLawUrl,
                            SsoFlg = "0",
                            SwitchFlg = "0"
                        });
                },
                option: new TryInvokeOption(showLoading: true, checkNetwork: false));
        }

        /// <summary>
        /// The only handler here that uses OpenType "1", with a URL from TermsOfUseConfigManager.
        /// It also passes a ModalOption that carries screen id "JK003", the title and
        /// AdjustViewport "1".
        /// </summary>
        private void TermsOfUseButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // 利用規約 ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "1",
                            Url = TermsOfUseConfigManager.Instance.Url,
                            SsoFlg = "0",
                            SwitchFlg = "0",
                            ModalOption = new Models.Data.OpenUrlModalOption()
                            {
                                ScreenId = "JK003",
                                Title = "利用規約",
                                AdjustViewport = "1"
                            }
                        });
                },
                option: new TryInvokeOption(showLoading: true, checkNetwork: false));
        }

        /// <summary>
        /// Same pattern as FAQ: no refresh, no network check, and the URL is taken from the current
        /// TargetVersion.
        /// </summary>
        private void CreditButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // クレジット ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "8",
                            Url = AppConfigManager.Instance.TargetVersion.CreditUrl,
                            SsoFlg = "0",
                            SwitchFlg = "0"
                        });
                },
                option: new TryInvokeOption(showLoading: true, checkNetwork: false));
        }

        /// <summary>
        /// The only handler here that sets SwitchFlg to "1". It also uses SsoFlg "1" and refreshes
        /// the config before reading FeedbackUrl.
        /// </summary>
        private void FeedbackButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // GA 送信
                    SendGA_TransitionFeedback();
                    // サーバーから設定値の取得
                    await AppStateModel.Instance.UpdateAppConfigAsync();

                    // ご利用者アンケート ページへ遷移
                    await OpenUrlAsync(
                        new Models.Data.OpenUrlOption()
                        {
                            OpenType = "8",
                            Url = AppConfigManager.Instance.TargetVersion.FeedbackUrl,
                            SsoFlg = "1",
                            SwitchFlg = "1"
                        });
                },
                option: new TryInvokeOption(showLoading: true));
        }

        /// <summary>
        /// showLoading is false so the generic loader does not cover the confirmation dialog. A
        /// loader with its own message is shown only after the user confirms. onFinish then hides
        /// it.
        /// </summary>
        private void LogoutButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    bool isOk = await DisplayAlert("確認", "本当にログアウトしてもよろしいですか？", "ログアウト", "キャンセル");
                    // On cancel the handler returns before showing the loader, sending GA or
                    // logging out.
                    if (!isOk) return;

                    // The GA event is sent after the loader appears and before LogoutAsync, so it
                    // is sent even if the logout then fails.
                    LoadingUtil.ShowLoading("ログアウト中...");
                    // GA 送信
                    SendGA_Logout();
                    await LogoutAsync();

                    // Runs only after LogoutAsync completes. A failure in the logout skips the
                    // return to the splash page.
                    await PopToSplashPageAsync();
                },
                option: new TryInvokeOption(
                    showLoading: false,
                    checkNetwork: false,
                    onFinish: () =>
                    {
                        // Hides the loader shown after the user confirms. The returned completed
                        // task satisfies the onFinish delegate.
                        LoadingUtil.HideLoading();
                        return Task.FromResult(true);
                    }));
        }

        /// <summary>
        /// Pushes DebugPage onto the current navigation stack rather than as a modal.
        /// </summary>
        private void DebugButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // デバッグ機能 ページへ遷移
                    await Navigation.PushAsync(new DebugPage());
                },
                option: new TryInvokeOption(showLoading: true, checkNetwork: false));
        }

        #endregion
    }
}
