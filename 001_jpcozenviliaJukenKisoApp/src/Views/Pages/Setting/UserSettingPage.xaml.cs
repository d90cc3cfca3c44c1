/*
 * Lets the user choose a university and course, then saves that choice. The search button reloads
 * the university list, and picking a university, seen through the view model's PropertyChanged
 * event, rebuilds the faculty list. Submit copies the selection into the user setting model, saves
 * it, and sends analytics and a pool log. It then opens the main tabbed page in Init mode or
 * closes this modal page in Edit mode. LaunchMode has to be set before the page resumes, because
 * it decides whether the close button shows and sets the analytics flag.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting;

/// <summary>
/// 利用者設定をおこなうページ
/// </summary>
public partial class UserSettingPage : BasePage
{
    /// <summary>
    /// OneWayToSource means the page's own ViewModel value is pushed out to whatever it is bound
    /// to, not read from it.
    /// </summary>
    public static readonly BindableProperty ViewModelProperty = ExBindableProperty.Create<UserSettingPage, SettingDisplayItemViewModel>(
        nameof(ViewModel),
        null,
        BindingMode.OneWayToSource);

    /// <summary>
    /// Defaults to false and is set again from LaunchMode each time OnResume runs with IsInit true.
    /// </summary>
    public static readonly BindableProperty IsVisibleCloseProperty =
        ExBindableProperty.Create<UserSettingPage, bool>(
            nameof(IsVisibleClose), false, BindingMode.Default);

    /// <summary>
    /// 起動モード
    /// </summary>
    public enum UserSettingLaunchMode
    {
        /// <summary>
        /// アプリ初期起動(諸条件表示から遷移想定)
        /// </summary>
        Init,
        /// <summary>
        /// 利用者設定を変更(メニューから遷移想定)
        /// </summary>
        Edit,
    }

    /// <summary>
    /// ビューモデル(利用者情報)
    /// </summary>
    public SettingDisplayItemViewModel ViewModel
    {
        get => (SettingDisplayItemViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }

    /// <summary>
    /// 閉じるボタンを表示するかどうか
    /// </summary>
    public bool IsVisibleClose
    {
        get => (bool)GetValue(IsVisibleCloseProperty);
        set => SetValue(IsVisibleCloseProperty, value);

    }

    /// <summary>
    /// ページの起動モード
    /// </summary>
    public UserSettingLaunchMode LaunchMode { get; set; }

    /// <inheritdoc/>
    override public string ScreenId => "JK902";

    /// <summary>
    /// ユーザー設定ページ
    /// </summary>
    public UserSettingPage()
    {
        // Must run first, because the next steps use UnivCourseTableScroll, which the XAML
        // creates.
        this.InitializeComponent();

        var univCourseTableImg = new ExImage()
        {
            Aspect = Aspect.AspectFit,
            WidthRequest = 300,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start
        };
        // The path "ViewModel.UnivCourseTableImg" is read from the given source, so the image
        // changes when the ViewModel or its image property changes.
        univCourseTableImg.SetBinding(Image.SourceProperty, new Binding(nameof(this.ViewModel) + "." + nameof(ViewModel.UnivCourseTableImg), source: self));
        UnivCourseTableScroll.Content = univCourseTableImg;
    }

    /// <inheritdoc/>
    protected override bool OnBackButtonPressed()
    {
        // The result is always true, so the platform never does its own back navigation. In Init
        // mode with no overlay open, pressing back does nothing.
        this.TryInvoke(async () =>
        {
            // 大学コース画像説明表示中の場合
            // オーバーレイを非表示
            if (PageOverlayArea.IsVisible)
            {
                // An open overlay takes priority, so the first back press only dismisses it.
                PageOverlayArea.IsVisible = false;
                return;
            }
            else if (this.LaunchMode == UserSettingLaunchMode.Edit)
            {
                this.HideKeyboard();

                // 利用者設定を閉じる
                await this.Navigation.PopModalAsync();
            }
        }, new TryInvokeOption(true, false, false, false, null, null, null, null));
        return true;
    }

    /// <inheritdoc/>
    protected override void OnResume()
    {
        base.OnResume();

        // Runs on every resume. The flag is true in Init mode.
        this.SendGA_DispUserSettingPage();

        // The handler is attached only on resumes where IsInit is true. If ViewModel is still null
        // then, picking a university never refreshes the faculty list.
        if (IsInit)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
            this.IsVisibleClose = this.LaunchMode.Equals(UserSettingLaunchMode.Edit);
        }
    }

    /// <summary>
    /// 大学コース検索処理
    /// </summary>
    /// <param name="sender">イベント発火元</param>
    /// <param name="e">イベント</param>
    private void UnivNameSearchButton_Clicked(object sender, EventArgs e)
    {
        this.TryInvoke(async () =>
        {
            // 大学・コース検索イベント送信
            GoogleAnalyticsUtil.TrackSearchEvent(this.ViewModel.SearchUnivName);

            this.HideKeyboard();
            // The app config is refreshed before the search so the list is built from current
            // settings.
            await AppStateModel.Instance.UpdateAppConfigAsync();
            await this.ViewModel.UpdateUnivListAsync(this.ViewModel.SearchUnivName);
            // If no university can be selected, an alert is shown only for non-empty search text.
            // An empty search with no results stays silent.
            if (this.ViewModel.CanSelectUnivCd)
            {
                this.UnivNamePicker.Focus();
            }
            else if (!string.IsNullOrEmpty(this.ViewModel.SearchUnivName))
            {
                await this.DisplayAlert("エラー", StringUtil.ToMultiLine(new[] {
                    "入力項目に該当する大学が見つかりませんでした。",
                    string.Format("（エラーコード：{0}）", "AE01-0901-0001") }), "閉じる");
                // Unfocusing the entry after the alert stops the keyboard from reopening on it.
                this.UnivNameSearchEntry.Unfocus();
            }
        }, new TryInvokeOption(true, true, false, true, null, null, null, null));
    }

    /// <summary>
    /// 大学コース決定処理
    /// </summary>
    /// <param name="sender">イベント発火元</param>
    /// <param name="e">イベント</param>
    private void SubmitButton_Clicked(object sender, EventArgs e)
    {
        this.TryInvoke(async () =>
        {
            this.HideKeyboard();
            // The config is refreshed here too, before the selection is exported and saved.
            await AppStateModel.Instance.UpdateAppConfigAsync();

            // 選択した大学コースをモデルに反映
            this.ViewModel.ExportInputValue();

            // 利用者設定を保存
            await UserSettingModel.Instance.UpdateUserInfoAsync();

            // GAユーザー情報登録
            GoogleAnalyticsUtil.SetUserInfoProperty(UserSettingModel.Instance.BunriCd, UserSettingModel.Instance.UnivCourseCd, UserSettingModel.Instance.UnivCd, UserSettingModel.Instance.UnivName, UserSettingModel.Instance.GakubuCd, UserSettingModel.Instance.GakubuName);

            // ログ出力
            this.PoolLog_UserSetting();

            // The enum has only Init and Edit. Init goes forward to the main screen, while Edit
            // was opened modally and is closed.
            if (this.LaunchMode == UserSettingLaunchMode.Init)
            {
                // メイン画面に遷移
                await this.Navigation.PushAsync(new MainTabbedPage());
            }
            else if (this.LaunchMode == UserSettingLaunchMode.Edit)
            {
                // 利用者設定を閉じる
                await this.Navigation.PopModalAsync();
            }
        }, new TryInvokeOption(true, true, false, true, null, null, null, null));
    }

    /// <summary>
    /// ビューモデルプロパティ変更処理
    /// </summary>
    /// <param name="sender">イベント発火元</param>
    /// <param name="e">イベント</param>
    private void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        this.TryInvoke(() =>
        {
            // Matched by the bindable property's name, so changes to any other property are
            // ignored.
            if (string.Equals(e.PropertyName, SettingDisplayItemViewModel.SelectedUnivCdProperty.PropertyName))
            {
                // 学部選択肢を更新
                this.ViewModel.UpdateGakubuList(this.ViewModel.SelectedUnivCd);

                this.HideKeyboard();
                // Focus moves only when there is a real choice to make. With 0 or 1 faculties, or
                // a null list, the comparison is false and focus stays put.
                if (this.ViewModel.CanSelectGakubuCd && this.ViewModel.GakubuList?.Count > 1)
                {
                    this.GakubuNamePicker.Focus();
                }
            }
        }, new TryInvokeOption(true, false, false, false, null, null, null, null));
    }

    /// <summary>
    /// 設定を閉じるボタンクリック
    /// </summary>
    /// <param name="sender">イベントの発火もと</param>
    /// <param name="e">イベント</param>
    private void CloseButton_Clicked(object sender, EventArgs e)
    {
        this.TryInvoke(async () =>
        {
            this.HideKeyboard();

            // 戻る処理
            await this.Navigation.PopModalAsync();
        }, new TryInvokeOption(true, false, false, false, null, null, null, null));
    }

    /// <summary>
    /// オーバーレイタップ処理
    /// </summary>
    /// <param name="sender">イベントの発火もと</param>
    /// <param name="e">イベント</param>
    private void OverlayTapped(object sender, TappedEventArgs e)
    {
    }

    /// <summary>
    ///  大学コース表の説明ボタンタップ処理 
    /// </summary>
    /// <param name="sender">イベントの発火もと</param>
    /// <param name="e">イベント</param>
    private void UnivCoursePlanHelpButton_Clicked(object sender, EventArgs e)
    {
        #region GA

        // This analytics event is sent before, and outside, the guarded block, so it goes out even
        // if showing the overlay fails.
        this.SendGA_DispUnivCoursePlanHelp();

        #endregion GA

        this.TryInvoke(() =>
        {
            this.HideKeyboard();
            PageOverlayArea.IsVisible = true;
        }, new TryInvokeOption(true, false, false, false, null, null, null, null));
    }

    /// <summary>
    /// 大学コース表の説明ボタン#2タップ処理
    /// </summary>
    /// <param name="sender">イベントの発火もと</param>
    /// <param name="e">イベント</param>
    private void OverlayCloseButton_Clicked(object sender, EventArgs e)
    {
        this.TryInvoke(() =>
        {
            // Has the same effect as the first branch of OnBackButtonPressed.
            PageOverlayArea.IsVisible = false;
        }, new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    #region private

    /// <summary>
    /// プール情報の作成
    /// </summary>
    private void PoolLog_UserSetting()
    {
        // A bool rather than a code: true when launched in Init mode, passed as the log's result
        // argument.
        var resCD = this.LaunchMode.Equals(UserSettingLaunchMode.Init);
        // Null university and faculty values become empty strings. The bunri and course codes are
        // passed as they are.
        var resValue = new Dictionary<String, String>
        {
            { "bunri_cd", this.ViewModel.SelectedBunriCd },
            { "univ_course_cd", this.ViewModel.SelectedUnivCourseCd },
            { "univ_cd", this.ViewModel.SelectedUnivCd ?? string.Empty },
            { "univ_short_name", this.ViewModel.SelectedUnivName ?? string.Empty },
            { "gakubu_cd", this.ViewModel.SelectedGakubuCd ?? string.Empty },
            { "gakubu_short_name", this.ViewModel.SelectedGakubuName ?? string.Empty }
        };

        // プール情報を入力
        var log = LogModel.Instance;
        // "JK902" is the same value as ScreenId.
        log.Pool("JK902", "BTDW", "submit",
            null, resCD, null, null, null, null, null, resValue);
    }

    /// <summary>
    /// GA：利用者設定画面の画面表示送信
    /// </summary>
    private void SendGA_DispUserSettingPage()
    {
        // Builds screen-display parameters for JK902 and adds the first-trial flag, which is true
        // only in Init mode.
        GoogleAnalyticsUtil.TrackEvent("display_page",
            GoogleAnalyticsUtil.AppendFirstTrialParams(GoogleAnalyticsUtil.CreateParams("JK902", 1), this.LaunchMode.Equals(UserSettingLaunchMode.Init)));
    }

    /// <summary>
    /// GA：利用者設定画面の大学コース表チュートリアル表示
    /// </summary>
    private void SendGA_DispUnivCoursePlanHelp()
    {
        // Uses the same screen parameters but no first-trial flag.
        GoogleAnalyticsUtil.TrackEvent("display_tutorial",
            GoogleAnalyticsUtil.CreateParams("JK902", 1));
    }

    #endregion private

}
