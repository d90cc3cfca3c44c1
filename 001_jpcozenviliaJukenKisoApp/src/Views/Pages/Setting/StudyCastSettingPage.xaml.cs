/*
 * Shows the StudyCast link setting as a switch bound to IsStudyCastSynchronized. Turning the
 * switch on opens the StudyCast deep link. Turning it off asks for confirmation and unlinks. After
 * each of these operations, and after SetUserKeyToAws, the onFinish callback
 * SetStudyCastSynchronized sets the switch to StudyCastModel.IsConnecting on the main thread.
 * Whenever code changes the switch value, CanSynchronizeRunning is cleared first, so the Toggled
 * call that results is skipped instead of starting another link or unlink.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

using BasePage = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.BasePage;
using TryInvokeOption = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.TryInvokeOption;
using OpenUrlOption = jp.co.zenvilia.JukenKisoApp.Models.Data.OpenUrlOption;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting
{
    public partial class StudyCastSettingPage : BasePage
    {
        /// <summary>
        /// BindableProperty：StudyCast連携しているかのTrueFalse
        /// </summary>
        public static readonly BindableProperty IsStudyCastSynchronizedProperty =
            ExBindableProperty.Create<StudyCastSettingPage, bool>
                (nameof(IsStudyCastSynchronized), false, BindingMode.TwoWay);

        /// <summary>
        /// Wrapper over the bindable property that the page's switch uses.
        /// </summary>
        public bool IsStudyCastSynchronized
        {
            get => (bool)GetValue(IsStudyCastSynchronizedProperty);
            set => SetValue(IsStudyCastSynchronizedProperty, value);
        }
        /// <summary>
        /// One-shot skip flag. When it is false, the next Toggled call only sets it back to true
        /// and returns.
        /// </summary>
        private bool CanSynchronizeRunning { get; set; } = true;

        public StudyCastSettingPage()
        {
            InitializeComponent();
        }

        #region Life Cycle
        protected override void OnResume()
        {
            base.OnResume();

            // Brings the switch in line with the model when they differ. For example, if the
            // switch shows false and IsConnecting is true, the flag is cleared and the property
            // becomes true. The Toggled call that follows resets the flag without opening the deep
            // link.
            if (!IsStudyCastSynchronized.Equals(StudyCastModel.Instance.IsConnecting))
            {
                CanSynchronizeRunning = false;
                IsStudyCastSynchronized = StudyCastModel.Instance.IsConnecting;
            }

            // The help WebView source is set only when IsInit is true.
            if (IsInit)
            {
                ExplainWebView.Source =
                    new UrlWebViewSource()
                    {
                        Url = AppConfigManager.Instance.TargetVersion.StudyCast.HelpUrl
                    };
            }

            // GA 送信
            SendGA_DisplayPage();
        }

        /// <summary>
        /// Sends the hardware back button through the same modal close as the close button.
        /// Returning true stops the default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            CloseButton_Clicked(this, EventArgs.Empty);
            return true;
        }
        #endregion

        #region EventMethod
        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            TryInvoke(
                async () =>
                {
                    // The page is shown modally from the settings root, so closing it is a modal
                    // pop.
                    await Navigation.PopModalAsync();
                },
                option: new TryInvokeOption(checkNetwork: false));
        }

        private void StudyCastSynchronizeSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (!CanSynchronizeRunning)
            {
                CanSynchronizeRunning = true;
                return;
            }

            // e.Value is the new switch state: true starts linking and false starts unlinking.
            if (e.Value)
            {
                // Switch を未連携→連携
                OpenStudyCastDinamicLink();
            }
            else
            {
                // Switch を連携→未連携
                SynchronizeStudyCast();
            }
        }

        /// <summary>
        /// Only the deep link and OpenType "0" are set. onFinish resyncs the switch with the model
        /// afterwards, even if linking did not take place.
        /// </summary>
        private void OpenStudyCastDinamicLink()
        {
            TryInvoke(
                async () =>
                {
                    // StudyCast のディープリンクにて SSO 動作
                    await OpenUrlAsync(
                        new OpenUrlOption()
                        {
                            Url = AppConfigManager.Instance.TargetVersion.StudyCast.DeepLink,
                            OpenType = "0"
                        });
                },
                option: new TryInvokeOption(
                    showLoading: true,
                    onError: null,
                    onFinish: SetStudyCastSynchronized));
        }

        /// <summary>
        /// If the user cancels, the switch has already turned off. onFinish then sets it back to
        /// match IsConnecting, using the skip flag so no new link starts.
        /// </summary>
        private void SynchronizeStudyCast()
        {
            TryInvoke(
                async () =>
                {
                    bool isOk = await DisplayAlert(
                        "", 
                        "連携を解除すると、学習時間がStudyCastに連携されなくなります。" +
                        "\n本当に解除しますか？",
                        "解除する",
                        "キャンセル");
                    if (!isOk) return;

                    // When the model is already not connected, only the completion message is
                    // shown. No server calls, log or GA event are made.
                    if (!StudyCastModel.Instance.IsConnecting)
                    {
                        await DisplayAlert("", "連携を解除しました", "OK");
                        return;
                    }

                    // These three calls are awaited one after another. If any of them throws, the
                    // later ones are skipped, along with the message, the log and the GA event.
                    await AppStateModel.Instance.UpdateAppConfigAsync();
                    await StudyCastModel.Instance.SynchronizeAsync();
                    await StudyCastModel.Instance.DeleteUserKeyAsync();

                    await DisplayAlert("", "連携を解除しました", "OK");

                    // ログ蓄積
                    PoolLog_Disconnect();

                    // GA 送信
                    SendGA_Disconnect();
                },
                option: new TryInvokeOption(
                    showLoading: true,
                    onError: null,
                    onFinish: SetStudyCastSynchronized));
        }

        /// <summary>
        /// Posts the resync to the main thread and returns a completed task at once, so the work
        /// runs after the caller continues. Whenever the model is connected, it pools and sends a
        /// connect event. This happens even after a cancelled unlink or a refresh of the user key.
        /// </summary>
        private Task SetStudyCastSynchronized()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (!IsStudyCastSynchronized.Equals(StudyCastModel.Instance.IsConnecting))
                {
                    CanSynchronizeRunning = false;
                    IsStudyCastSynchronized = StudyCastModel.Instance.IsConnecting;
                }

                if (StudyCastModel.Instance.IsConnecting)
                {
                    // ログ蓄積
                    PoolLog_Connect();
                    // GA 送信
                    SendGA_Connect();
                }
            });
            return Task.FromResult(true);
        }

        /// <summary>
        /// Runs SetUserKeyToAwsAsync with a loader. It uses the same onFinish resync as the link
        /// and unlink paths.
        /// </summary>
        public override void SetUserKeyToAws()
        {

            TryInvoke(
                SetUserKeyToAwsAsync,
                option: new TryInvokeOption(
                    showLoading: true,
                    onError: null,
                    onFinish: SetStudyCastSynchronized));
        }
        #endregion

        #region LogMethod
        /// <summary>
        /// The log and GA methods use the screen id "JK905" directly rather than ScreenId.
        /// </summary>
        private void PoolLog_Connect()
        {
            LogModel.Instance.Pool(
                screenId: "JK905",
                action: "BTDW",
                @object: "connect");
        }

        private void PoolLog_Disconnect()
        {
            LogModel.Instance.Pool(
                screenId: "JK905",
                action: "BTDW",
                @object: "disconnect");
        }
        #endregion

        #region GA Method
        private void SendGA_DisplayPage()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "display_page",
                GoogleAnalyticsUtil.CreateParams("JK905", 1));
        }

        private void SendGA_Connect()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "connect",
                GoogleAnalyticsUtil.CreateParams("JK905", 1));
        }

        private void SendGA_Disconnect()
        {
            GoogleAnalyticsUtil.TrackEvent(
                "disconnect",
                GoogleAnalyticsUtil.CreateParams("JK905", 1));
        }
        #endregion
    }
}
