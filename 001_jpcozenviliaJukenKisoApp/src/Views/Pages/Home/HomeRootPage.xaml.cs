/*
 * Drives the home screen. Each resume refreshes app config, user settings and home info from
 * shared singletons, then takes one of three paths: open a subunit named by launch parameters, ask
 * whether to resume an interrupted subunit, or refresh the display. A display refresh opens the
 * latest notice and stops if it is unread; otherwise it fills the bindable properties and rebuilds
 * the next-unit and review-unit panels. Tapping a panel, resuming, or following a launch link all
 * load the subunit through the shared SubunitInfoManager, show an error on a missing result, and
 * push a modal LessonPage. The IsVisibleBreakDialog field keeps OnResume from re-entering while
 * the resume dialog or its follow-up is pending.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;

using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Components;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Lesson;
using jp.co.zenvilia.JukenKisoApp.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Home;

/// <summary>
/// ホームページ
/// </summary>
public partial class HomeRootPage : BasePage
{
    /// <summary>
    /// <see cref="UnivName"/> のバインド可能プロパティ
    /// </summary>
    public static readonly BindableProperty UnivNameProperty =
        ExBindableProperty.Create<HomeRootPage, string>(nameof(UnivName), defaultValue:"");

    /// <summary>
    /// <see cref="UnivCourseName"/> のバインド可能プロパティ
    /// </summary>
    public static readonly BindableProperty UnivCourseNameProperty =
        ExBindableProperty.Create<HomeRootPage, string>(nameof(UnivCourseName), defaultValue:"");

    /// <summary>
    /// <see cref="LearningDay"/> のバインド可能プロパティ
    /// </summary>
    public static readonly BindableProperty LearningDayProperty =
        ExBindableProperty.Create<HomeRootPage, string>(nameof(LearningDay), defaultValue:"0");

    /// <summary>
    /// <see cref="LearningQuestion"/> のバインド可能プロパティ
    /// </summary>
    public static readonly BindableProperty LearningQuestionProperty =
        ExBindableProperty.Create<HomeRootPage, string>(nameof(LearningQuestion), defaultValue:"0");

    /// <summary>
    /// <see cref="IsShowLearningBadge"/> のバインド可能プロパティ
    /// </summary>
    public static readonly BindableProperty IsShowLearningBadgeProperty =
        ExBindableProperty.Create<HomeRootPage, bool>(nameof(IsShowLearningBadge), defaultValue:false);

    /// <summary>
    /// 単元が見つからない場合のエラーコード
    /// </summary>
    private const string ErrorCodeNotFoundSubunit = "AE01-0101-0001";

    /// <summary>
    /// Set to true just before the resume dialog opens, and cleared when the user declines or when
    /// ResumeBreakSubunit starts. While it is true, OnResume returns at once, so a second resume
    /// cannot stack another dialog or reload.
    /// </summary>
    private bool IsVisibleBreakDialog = false;

    /// <summary>
    /// 大学名
    /// </summary>
    public string UnivName {
        get => (string)GetValue(UnivNameProperty);
        set => SetValue(UnivNameProperty, value);
    }
    
    /// <summary>
    /// 大学学科名
    /// </summary>
    public string UnivCourseName {
        get => (string)GetValue(UnivCourseNameProperty);
        set => SetValue(UnivCourseNameProperty, value);
    }

    /// <summary>
    /// 総学習日数
    /// </summary>
    public string LearningDay {
        get => (string)GetValue(LearningDayProperty);
        set => SetValue(LearningDayProperty, value);
    }

    /// <summary>
    /// 総学習問題数
    /// </summary>
    public string LearningQuestion {
        get => (string)GetValue(LearningQuestionProperty);
        set => SetValue(LearningQuestionProperty, value);
    }

    /// <summary>
    /// 学習法に新着バッジを表示するかどうか
    /// </summary>
    public bool IsShowLearningBadge {
        get => (bool)GetValue(IsShowLearningBadgeProperty);
        set => SetValue(IsShowLearningBadgeProperty, value);
    }

    /// <summary>
    /// 画面ID
    /// </summary>
    public override string ScreenId => "JK101";

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public HomeRootPage()
    {
        // Builds the XAML-declared elements, including NextUnitArea and ReviewUnitsArea, which
        // SetNextUnit and SetReviewUnits clear and refill.
        InitializeComponent();
    }

    /// <summary>
    /// ページ復帰時の処理
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();
        // A reboot in progress also skips all reloading, because the page state would be discarded
        // anyway.
        if(IsVisibleBreakDialog || AppLauncherModel.Instance.IsRebootRunning) {
            return; // ダイアログ表示済みor再起動中
        }
        TryInvoke(async () => {

            // The steps run in sequence: config first, then user settings and user info, then home
            // info. Later checks such as ExistsBreakSubunit and the notice and read-state checks
            // read what these calls load.
            await AppStateModel.Instance.UpdateAppConfigAsync();

            // ユーザー設定情報を読み込む
            await UserSettingModel.Instance.LoadConfigAsync(withUserSetting:true);
            await UserSettingModel.Instance.LoadUserInfoAsync();

            // ホーム情報を読み込む
            await HomeModel.Instance.LoadHomeInfoAsync();
            await SetUserKeyToAwsAsync();

            // URLスキームで単元情報が指定されていれば単元ページを表示
            if (HasSubunitLaunchParams(out var subjectCd, out var courseCd, out var unitCd, out var subunitCd))
            {
                // A launch link takes priority over the resume dialog and the normal display. The
                // onFinish callback passed below still marks the interrupted subunit as checked,
                // so its dialog is not offered on a later resume either.
                await ShowSubunitFromUrlSchemeAsync(subjectCd, courseCd, unitCd, subunitCd);
                return;
            }

            // 中断単元あり
            var existsBreakSubunit = HomeModel.Instance.ExistsBreakSubunit;
            // Short-circuit evaluation means the dialog is only considered when an interrupted
            // subunit exists. A false result means the lesson is being resumed, so the home
            // display is not refreshed.
            if(existsBreakSubunit && !await ShowBreakDialog()) {
                return; // 再開する場合はレッスン表示を行うため、ここで終了
            }

            await UpdateDisplay();

        }, new TryInvokeOption(onFinish: async () => { 

            // 中断単元を確認済みとする
            HomeModel.Instance.IsCheckedBreakSubunit = true;
            // Sets IsCheckedBreakSubunit on the shared HomeModel, which makes ShowBreakDialog
            // return true without asking on any later resume.
            await Task.FromResult(true);

        }));
    }

    /// <summary>
    /// ページ非表示時の処理
    /// </summary>
    protected override void OnSleep()
    {
        base.OnSleep();
    }

    /// <summary>
    /// 表示を更新する。
    /// </summary>
    private async Task UpdateDisplay()
    {
        // 最新お知らせが未読であれば表示して終了
        if (!UserSettingModel.Instance.IsAlreadyReadLatestNotice())
        {
            // When the notice is unread, the method returns before the other fields are filled.
            // The university, counts, panels, analytics and log keep their previous values until a
            // later UpdateDisplay runs.
            await ShowLatestNotice();
            return;
        }

        // The badge shows while the latest study method is still unread, and
        // StudyMethodButton_Clicked can clear it.
        IsShowLearningBadge = !UserSettingModel.Instance.IsAlreadyReadLatestStudyMethod();

        // SetNextUnit and SetReviewUnits clear their areas before adding to them, so repeated
        // refreshes do not duplicate panels.
        SetUniv();
        SetLearning();
        SetNextUnit();
        SetReviewUnits();

        // These calls come last, so the page-display analytics and log are only sent when the full
        // home content was built, not when the notice was shown instead.
        SendGA_DisplayHome();
        PoolLog_DispHomePage();
    }

    /// <summary>
    /// 志望校設定
    /// </summary>
    private void SetUniv()
    {
        // A null or empty name shows a fixed "not registered" label. The course name, in contrast,
        // is copied as is, even when empty.
        if(string.IsNullOrEmpty(UserSettingModel.Instance.UnivName)) {
            UnivName = "志望大未登録";
        }
        else {
            UnivName = UserSettingModel.Instance.UnivName;
        }

        UnivCourseName = UserSettingModel.Instance.UnivCourseName;
    }

    /// <summary>
    /// 学習法ボタン押下時の処理
    /// </summary>
    private void StudyMethodButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            await AppStateModel.Instance.UpdateAppConfigAsync();
            // The analytics event is sent before ShowLatestStudyMethod updates the read version.
            // This lets its first-trial flag report whether the method was still unread when the
            // user tapped it.
            SendGA_TransitionStudyMethod();

            await ShowLatestStudyMethod();

            // 一度でも最新の学習法を開いていればバッジを非表示に変更する
            if (UserSettingModel.Instance.IsAlreadyReadLatestStudyMethod())
            {
                IsShowLearningBadge = false;
            }
        });
    }

    /// <summary>
    /// 学習内容の設定
    /// </summary>
    private void SetLearning()
    {
        // 学習日数
        if(HomeModel.Instance.Summary?.LearningDayCount != null) {
            // Each count is only written when present. For example, a LearningDayCount of 12
            // becomes "12". A null Summary or null count leaves the previous value, or the default
            // "0".
            LearningDay = HomeModel.Instance.Summary.LearningDayCount.ToString();
        }

        // 学習問題数
        if(HomeModel.Instance.Summary?.LearningQuestionCount != null) {
            LearningQuestion = HomeModel.Instance.Summary.LearningQuestionCount.ToString();
        }
    }

    /// <summary>
    /// 次につづける単元生成
    /// </summary>
    private void SetNextUnit()
    {
        // Clearing first lets each refresh replace the single panel or placeholder label.
        NextUnitArea.Children.Clear();

        // 次につづける単元
        if (HomeModel.Instance.NextUnit != null)
        {
            NextUnitArea.Children.Add(new SubunitListPanel()
            {
                Subunit = HomeModel.Instance.ConvertToSubunitInfo(HomeModel.Instance.NextUnit),
                SubjectCd = HomeModel.Instance.NextUnit.SubjectCd,
                CourseName = HomeModel.Instance.NextUnit.CourseName,
                TapCommand = new Command(obj => OnSubunitTap(HomeModel.Instance.NextUnit, false))
            });
        }
        else
        {
            NextUnitArea.Children.Add(new Label
            {
                Text = "まずは「単元選択」から取り組んでみよう。",
                TextColor = AppColor.TextBlack,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 90
            });
        }
    }

    /// <summary>
    /// 復習に最適なタイミングでニガテな単元を表示生成
    /// </summary>
    private void SetReviewUnits()
    {
        ReviewUnitsArea.Children.Clear();

        // 復習に最適なタイミングでニガテな単元を表示
        if (HomeModel.Instance.ReviewUnits?.Count > 0)
        {
            foreach (var reviewUnit in HomeModel.Instance.ReviewUnits)
            {
                ReviewUnitsArea.Children.Add(new SubunitListPanel()
                {
                    Subunit = HomeModel.Instance.ConvertToSubunitInfo(reviewUnit),
                    SubjectCd = reviewUnit.SubjectCd,
                    CourseName = reviewUnit.CourseName,
                    TapCommand = new Command(obj => OnSubunitTap(reviewUnit, true))
                });
            }
        }
        else
        {
            ReviewUnitsArea.Children.Add(new Label
            {
                Text = "復習に最適なタイミングでニガテな単元を表示するよ。表示されたらもう一度解いて、ニガテを解消しよう。",
                TextColor = AppColor.TextBlack,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start, // 中身が描画されるより上部固定の方がずれないので、Start
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                HeightRequest = 266,
                Margin = new Thickness(0, 24, 0, 0) // 中身が描画されるより上に表示されないように、Margin指定
            });
        }
    }

    /// <summary>
    /// 中断ダイアログ表示
    /// </summary>
    /// <returns>中断したレッスンを再開する場合はfalse、それ以外はtrue</returns>
    private async Task<bool> ShowBreakDialog()
    {
        // Returning true lets OnResume continue to UpdateDisplay without asking again.
        if(HomeModel.Instance.IsCheckedBreakSubunit) {
            return true; // 確認済み
        }

        // BreakSubunit can be null even when HomeModel reports an interrupted subunit. In that
        // case the error alert is shown and the caller goes on to the normal display.
        var breakSubunit = UserSettingManager.Instance.UserSetting?.BreakSubunit;
        if(breakSubunit == null) {
            await DisplayAlert("エラー", "中断データが存在しません.", "OK");
            return true; // 表示不可
        }

        IsVisibleBreakDialog = true;
        var result = await DisplayAlert("再開確認", $"""

        {breakSubunit.SubunitName}

        に取り組み中です。再開しますか？
        ※再開しない場合、取り組み中のデータは保存されません。
        """, "再開する", "再開しない");

        // DisplayAlert returns true for the first button, which means resume.
        if(result) {
            // ダイアログを表示後、Hideで閉じたらレッスンを表示する。
            Dispatcher.Dispatch(() => {
                ResumeBreakSubunit(breakSubunit);
            });
            return false; // ダイアログのみ表示し、処理を戻す
        }
        else {
            // 再開しない
            SendGA_ResumeDialog(false, breakSubunit);

            IsVisibleBreakDialog = false;
            // Declining drops the interrupted data and saves the user setting, so it cannot be
            // resumed later.
            UserSettingManager.Instance.UserSetting.BreakSubunit = null;
            await DataManagerLoader.SaveParallel([UserSettingManager.Instance]);
            return true;
        }
    }

    /// <summary>
    /// 中断したレッスンの再開
    /// </summary>
    private void ResumeBreakSubunit(BreakSubunitData breakSubunit)
    {
        // All parts of this path run inside TryInvoke, because it is started from the dispatcher
        // rather than from OnResume's own TryInvoke.
        TryInvoke(async () => {

            SendGA_ResumeDialog(true, breakSubunit);

            IsVisibleBreakDialog = false;

            var subunit = SubunitInfoManager.Instance;
            // SubunitInfoManager is a shared instance, so the request parameters must be set
            // immediately before LoadParallel. OnSubunitTap and the launch-link path reuse the
            // same instance.
            subunit.SetRequestParameter(breakSubunit.SubjectCd, breakSubunit.CourseCd, breakSubunit.UnitCd, breakSubunit.SubunitCd);
            await DataManagerLoader.LoadParallel([subunit]);

            if(subunit.Response?.SubunitInfo == null) {
                await DisplayAlert("エラー", StringUtil.ToMultiLine(
                    "大変申し訳ありません。エラーが発生しました。",
                    $"（エラーコード：{ErrorCodeNotFoundSubunit}）"), "閉じる");
                // When the subunit cannot be loaded, the interrupted data is cleared and saved so
                // it is not offered again. UpdateDisplay then runs, because OnResume skipped it on
                // this path.
                UserSettingManager.Instance.UserSetting.BreakSubunit = null;
                await DataManagerLoader.SaveParallel([UserSettingManager.Instance]);
                await UpdateDisplay();
                return;
            }
            await Navigation.PushModalAsync(new BaseNavigationPage(new LessonPage() {
                ViewModel = LessonDataViewModel.CreateForLesson(subunit.Response.SubunitInfo, breakSubunit.OnlyNotClear, breakSubunit),
            }));

        });
    }

    /// <summary>
    /// 最新お知らせ表示
    /// </summary>
    private async Task ShowLatestNotice()
    {
        // The read version is updated before the notice opens, so a later
        // IsAlreadyReadLatestNotice check reflects that the notice has been shown.
        await UserSettingModel.Instance.UpdateLatestNoticeReadVersion();

        var info = UserSettingModel.Instance;
        await OpenUrlAsync(new OpenUrlOption() {
            OpenType = "8",
            Url      = info.NoticeUrl,
            SsoFlg   = "1",
            SwitchFlg = "0",
        });
    }

    /// <summary>
    /// 最新学習法表示
    /// </summary>
    private async Task ShowLatestStudyMethod()
    {
        await UserSettingModel.Instance.UpdateLatestStudyMethodReadVersion();
        var info = UserSettingModel.Instance;
        await OpenUrlAsync(new OpenUrlOption() {
            OpenType = "8",
            Url      = info.StudyMethodUrl,
            SsoFlg   = "1",
            SwitchFlg = "0",
        });
    }

    /// <summary>
    /// ログ出力：ホーム画面表示
    /// </summary>
    private void PoolLog_DispHomePage()
    {
        LogModel.Instance.Pool(ScreenId, "DISP");
    }

    /// <summary>
    /// ログ出力：科目ボタン押下
    /// </summary>
    private void PoolLog_SubunitBtnTapped(SubunitDisplayInfo subunitInfo, bool onlyNotClear)
    {
        var is1stroke = string.IsNullOrEmpty(subunitInfo.LastDoneDate);
        // For example, tapping a review unit logs object "review" with nigate "1". A next unit
        // logs "next" and "0". firstTrial is true when LastDoneDate is null or empty.
        var additional = new Dictionary<string, string>() {
            { "subunit_cd",  subunitInfo.SubunitCd },    // 単元コード
            { "nigate",      onlyNotClear ? "1" : "0" }  // ニガテだけで解く
        };
        LogModel.Instance.Pool(
            ScreenId,
            "BTDW",
            @object:  onlyNotClear ? "review" : "next",   // reviewまたはnext
            subject:  subunitInfo.SubjectCd,
            firstTrial: is1stroke,
            tags:     additional);
    }

    /// <summary>
    /// GA送信 ホーム画面表示
    /// </summary>
    private void SendGA_DisplayHome()
    {
        // The event value is the number of review units, and it falls back to 0 when the list is
        // null. For example, three review units send 3.
        GoogleAnalyticsUtil.TrackEvent("display_page",
            GoogleAnalyticsUtil.CreateParams(ScreenId, 
                HomeModel.Instance.ReviewUnits?.Count ?? 0));
    }

    /// <summary>
    /// GA送信 中断ダイアログ再開確認
    /// </summary>
    private void SendGA_ResumeDialog(bool hasResumed, BreakSubunitData breakSubunitData)
    {
        // The event value records the user's choice: 1 for resume and 0 for decline.
        var parameters = GoogleAnalyticsUtil.CreateParams(
            ScreenId,
            hasResumed ? 1 : 0);
        parameters = GoogleAnalyticsUtil.AppendSubunitInfoParams(
            parameters,
            breakSubunitData.SubjectCd,
            breakSubunitData.CourseCd,
            breakSubunitData.UnitCd,
            breakSubunitData.UnitName,
            breakSubunitData.SubunitCd,
            breakSubunitData.SubunitName
            );
        GoogleAnalyticsUtil.TrackEvent("resume_subunit", parameters);
    }

    /// <summary>
    /// GA送信 科目ボタン押下
    /// </summary>
    private void SendGA_SubunitBtnTapped(SubunitDisplayInfo subunitInfo, bool onlyNotClear)
    {
        var is1stroke = string.IsNullOrEmpty(subunitInfo.LastDoneDate);
        var parameters = GoogleAnalyticsUtil.CreateParams(
            ScreenId,
            value:   1);
        parameters = GoogleAnalyticsUtil.AppendFirstTrialParams(
            parameters,
            is1stroke);
        // The referer tells the two home lists apart: "home_review" when onlyNotClear is true, and
        // "home_next" otherwise.
        parameters = GoogleAnalyticsUtil.AppendRefererParams(
            parameters,
            onlyNotClear ? "home_review" : "home_next");
        parameters = GoogleAnalyticsUtil.AppendSubunitInfoParams(
            parameters,
            subunitInfo.SubjectCd,
            subunitInfo.CourseCd,
            subunitInfo.UnitCd,
            subunitInfo.UnitName,
            subunitInfo.SubunitCd,
            subunitInfo.SubunitName
            );
        parameters = GoogleAnalyticsUtil.AppendNigateParams(
            parameters,
            onlyNotClear
        );
        GoogleAnalyticsUtil.TrackEvent("start_subunit", parameters);
    }

    /// <summary>
    /// GA送信 WebView内の学習法動画から実際の学習法をタップした時の送信
    /// </summary>
    private void SendGA_TransitionStudyMethod()
    {
        var parameters = GoogleAnalyticsUtil.CreateParams(
            ScreenId,
            value: 1
            );
        // First trial here means the latest study method has not been read yet. This reads true
        // until ShowLatestStudyMethod updates the read version.
        parameters = GoogleAnalyticsUtil.AppendFirstTrialParams(
            parameters,
            !UserSettingModel.Instance.IsAlreadyReadLatestStudyMethod()
            );
        parameters = GoogleAnalyticsUtil.AppendTargetParams(
            parameters,
            "study_method"
            );
        GoogleAnalyticsUtil.TrackEvent("select_inapp_browser", parameters);
    }


    /// <summary>
    /// 科目選択
    /// </summary>
    /// <param name="subunitInfo">この情報の科目を選択する</param>
    /// <param name="onlyNotClear">ニガテだけで解くかどうか
    /// ・true  : 正解率 0%～49%
    /// ・false : 制限なし
    /// </param>
    private void OnSubunitTap(SubunitDisplayInfo subunitInfo, bool onlyNotClear)
    {
        TryInvoke(async () => {

            // Config is refreshed first, as on resume and on the study-method button.
            await AppStateModel.Instance.UpdateAppConfigAsync();

            // レッスンページを表示する前に、単元にレッスンが存在するか確認する。
            var subunit = SubunitInfoManager.Instance;
            subunit.SetRequestParameter(subunitInfo.SubjectCd, subunitInfo.CourseCd, subunitInfo.UnitCd, subunitInfo.SubunitCd);
            await DataManagerLoader.LoadParallel([subunit]);
            // Both Response and SubunitInfo are null-checked here, as in the resume and
            // launch-link paths.
            if(subunit.Response?.SubunitInfo == null) {
                await DisplayAlert("エラー", StringUtil.ToMultiLine(
                    "大変申し訳ありません。エラーが発生しました。",
                    $"（エラーコード：{ErrorCodeNotFoundSubunit}）"), "閉じる");
                return;
            }

            // Analytics and the log are only sent after the subunit loads successfully. A failed
            // load shows the error alert and sends neither.
            SendGA_SubunitBtnTapped(subunitInfo, onlyNotClear);
            PoolLog_SubunitBtnTapped(subunitInfo, onlyNotClear);

            await Navigation.PushModalAsync(new BaseNavigationPage(new LessonPage() {
                ViewModel = LessonDataViewModel.CreateForLesson(subunit.Response.SubunitInfo, onlyNotClear),
            }));

        });
    }

    /// <summary>
    /// URLスキームで単元情報が指定されているか確認する
    /// </summary>
    /// <returns>単元コード群がすべて指定されていればtrue</returns>
    private bool HasSubunitLaunchParams(out string subjectCd, out string courseCd, out string unitCd, out string subunitCd)
    {
        // The && chain stops at the first missing key. All four codes are needed; for example, a
        // link with only subjectCd and courseCd returns false.
        if (AppLauncherModel.Instance.TryGetParam("subjectCd", out subjectCd)
         && AppLauncherModel.Instance.TryGetParam("courseCd", out courseCd)
         && AppLauncherModel.Instance.TryGetParam("unitCd", out unitCd)
         && AppLauncherModel.Instance.TryGetParam("subunitCd", out subunitCd))
        {
            return true;
        }

        // C# requires every out parameter to be assigned on the false path, where the
        // short-circuit may have skipped some of the TryGetParam calls.
        subjectCd = string.Empty;
        courseCd = string.Empty;
        unitCd = string.Empty;
        subunitCd = string.Empty;
        return false;
    }

    /// <summary>
    /// URLスキームで指定された単元ページを表示する
    /// </summary>
    private async Task ShowSubunitFromUrlSchemeAsync(string subjectCd, string courseCd, string unitCd, string subunitCd)
    {
        // 他の画面遷移処理と競合しないようにディレイを挿入する
        await Task.Delay(500);

        // 単元情報を読み込む
        var subunit = SubunitInfoManager.Instance;
        // The parameters are set and loaded back to back on the shared SubunitInfoManager
        // instance, as in the tap and resume paths.
        subunit.SetRequestParameter(subjectCd, courseCd, unitCd, subunitCd);
        await DataManagerLoader.LoadParallel([subunit]);

        // URLスキームのパラメータをクリア（ページ表示前にクリア）
        AppLauncherModel.Instance.ClearParam();

        // The launch parameters have already been cleared at this point, so a failed link is not
        // retried on the next resume.
        if (subunit.Response?.SubunitInfo == null)
        {
            await DisplayAlert("エラー", StringUtil.ToMultiLine(
                "大変申し訳ありません。エラーが発生しました。",
                $"（エラーコード：{ErrorCodeNotFoundSubunit}）"), "閉じる");
            // OnResume returned early for the launch link, so the error path rebuilds the home
            // display itself. The success path pushes the lesson instead.
            await UpdateDisplay();
            return;
        }

        // 単元ページを表示
        await Navigation.PushModalAsync(new BaseNavigationPage(new LessonPage()
        {
            ViewModel = LessonDataViewModel.CreateForLesson(subunit.Response.SubunitInfo, false)
        }));
    }
}
