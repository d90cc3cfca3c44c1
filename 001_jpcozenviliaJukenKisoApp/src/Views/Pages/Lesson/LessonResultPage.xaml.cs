/*
 * Shows the results of a finished lesson and can offer a button that starts the next subunit. The
 * constructor stores the view model and the next-subunit data. It wires the tap command only when
 * a next subunit is passed, then records one analytics event and one pooled log entry for the page
 * display. Tapping the next subunit refreshes the app config and loads that subunit through
 * SubunitInfoManager; on success it logs the tap and replaces this page with a LessonPage. The
 * back button and the close button both pop the modal, and resuming shows the view model's toast
 * text when there is any.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Windows.Input;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Lesson;

public partial class LessonResultPage : BasePage
{
    /// <summary>
    /// Holds the lesson results read by both display events, and the subject, course and unit codes
    /// reused in the next-subunit GA event.
    /// </summary>
    public static readonly BindableProperty ViewModelProperty = ExBindableProperty.Create<LessonResultPage, LessonDataViewModel>(nameof(ViewModel));
    public LessonDataViewModel ViewModel { get => (LessonDataViewModel)GetValue(ViewModelProperty); set => SetValue(ViewModelProperty, value); }

    /// <summary>
    /// Comes straight from the constructor argument and is set whether or not a next subunit was
    /// passed.
    /// </summary>
    public static readonly BindableProperty IsVisibleNextSubunitProperty = ExBindableProperty.Create<LessonResultPage, bool>(nameof(IsVisibleNextSubunit), false);
    public bool IsVisibleNextSubunit { get => (bool)GetValue(IsVisibleNextSubunitProperty); set => SetValue(IsVisibleNextSubunitProperty, value); }

    /// <summary>
    /// Assigned only when the constructor receives a non-null next subunit; otherwise it stays
    /// unset, as does the tap command.
    /// </summary>
    public static readonly BindableProperty NextSubunitProperty = ExBindableProperty.Create<LessonResultPage, SubunitInfo>(nameof(NextSubunit));
    public SubunitInfo NextSubunit { get => (SubunitInfo)GetValue(NextSubunitProperty); set => SetValue(NextSubunitProperty, value); }

    public static readonly BindableProperty NextSubunitTappedCommandProperty = ExBindableProperty.Create<LessonResultPage, ICommand>(nameof(NextSubunitTappedCommand), null, BindingMode.Default);
    public ICommand NextSubunitTappedCommand { get => (ICommand)GetValue(NextSubunitTappedCommandProperty); set => SetValue(NextSubunitTappedCommandProperty, value); }

    /// <summary>
    /// Kept as passed in because NextSubunit_Tapped needs its subject, course, unit and subunit
    /// codes for the request; NextSubunit is the converted form read by the tap logging.
    /// </summary>
    protected SubunitDisplayInfo nextSubunitInfo;

    public override string ScreenId => "JK212";


    public LessonResultPage(LessonDataViewModel vm, bool isVisibleNextSubunit, SubunitDisplayInfo nextSubunit)
    {
        this.InitializeComponent();

        this.ViewModel = vm;
        this.IsVisibleNextSubunit = isVisibleNextSubunit;
        this.nextSubunitInfo = nextSubunit;
        // Without a next subunit no command is created, so the tap handlers that dereference
        // NextSubunit and nextSubunitInfo can only run through this command.
        if (nextSubunitInfo != null)
        {
            this.NextSubunit = HomeModel.Instance.ConvertToSubunitInfo(nextSubunit);
            this.NextSubunitTappedCommand = new Command(obj => { this.NextSubunit_Tapped(); });
        }

        // Called from the constructor, so each page instance records its display once: GA first,
        // then the pooled log.
        SendGA_DispResultPage();
        PoolLog_DispResultPage();
    }

    private void PoolLog_NextSubunitBtnTapped()
    {
        // Counts as a first trial when the next subunit has no LastDoneDate, whether it is null or
        // empty.
        var isFirstTrial = string.IsNullOrEmpty(NextSubunit.LastDoneDate);
        var logParams = new Dictionary<string, string>
        {
            { "subunit_cd", NextSubunit.SubunitCd },
            { "nigate", "0" },
        };

        // The nigate value is fixed at "0" here, matching the false passed to AppendNigateParams
        // in SendGA_SubunitBtnTapped.
        LogModel.Instance.Pool("JK212", "BTDW", "next", ViewModel.SubjectCd, isFirstTrial, null, null, null, null, null, logParams);
    }

    private void PoolLog_DispResultPage()
    {
        // For the shown results, the first-trial flag is the inverse of IsAlreadyAnswered rather
        // than a check on a date.
        var isFirstTrial = !(ViewModel.IsAlreadyAnswered);
        int totalResponseTime = 0;
        int totalAnswerTime = 0;

        // Sums the per-question times. For example, trial times 12, 8 and 5 give totalResponseTime
        // 25, and an empty list leaves both totals at 0. The response total goes to a positional
        // argument, while the answer total goes into logParams.
        foreach (var item in ViewModel.Questions)
        {
            totalResponseTime += item.TrialTime;
            totalAnswerTime += item.AnswerTime;
        }

        var logParams = new Dictionary<string, string>
        {
            { "subunit_cd", ViewModel.SubunitCd },
            { "nigate", ViewModel.OnlyNotClear ? "1" : "0" },
            { "clear_count", ViewModel.TotalClearCount.ToString() },
            { "anxiety_count", ViewModel.TotalAnxietyCount.ToString() },
            { "time_up_count", ViewModel.TotalTimeupCount.ToString() },
            { "answer_time", totalAnswerTime.ToString() },
        };

        // The flag argument receives isFirstTrial, as in PoolLog_NextSubunitBtnTapped and the
        // display_page event.
        LogModel.Instance.Pool(
            "JK212",
            "DISP",
            null,
            ViewModel.SubjectCd,
            isFirstTrial,
            null,
            ViewModel.TotalCorrectCount,
            ViewModel.QuestionCount,
            totalResponseTime,
            null,
            logParams
        );
    }

    private void SendGA_SubunitBtnTapped()
    {
        var isFirstTrial = string.IsNullOrEmpty(NextSubunit.LastDoneDate);

        // The parameters are built from the inside out: base params, then the first-trial flag,
        // referer "result_next", the current subject, course and unit with the next subunit's code
        // and name, and finally nigate false.
        GoogleAnalyticsUtil.TrackEvent(
            "start_subunit",
            GoogleAnalyticsUtil.AppendNigateParams(
                GoogleAnalyticsUtil.AppendSubunitInfoParams(
                    GoogleAnalyticsUtil.AppendRefererParams(
                        GoogleAnalyticsUtil.AppendFirstTrialParams(
                            GoogleAnalyticsUtil.CreateParams("JK212", 1),
                            isFirstTrial), "result_next"),
                        ViewModel.SubjectCd,
                        ViewModel.CourseCd,
                        ViewModel.UnitCd,
                        ViewModel.UnitName,
                        NextSubunit.SubunitCd,
                        NextSubunit.SubunitName),
                false
            )
        );
    }

    private void SendGA_DispResultPage()
    {
        // Recomputes the same flag and time totals as PoolLog_DispResultPage, so the two display
        // events report matching values.
        var isFirstTrial = !(ViewModel.IsAlreadyAnswered);
        int totalResponseTime = 0;
        int totalAnswerTime = 0;

        foreach (var item in ViewModel.Questions)
        {
            totalResponseTime += item.TrialTime;
            totalAnswerTime += item.AnswerTime;
        }

        GoogleAnalyticsUtil.TrackEvent(
            "display_page",
            GoogleAnalyticsUtil.AppendSubunitResultParams(
                GoogleAnalyticsUtil.AppendNigateParams(
                    GoogleAnalyticsUtil.AppendSubunitInfoParams(
                        GoogleAnalyticsUtil.AppendFirstTrialParams(
                            GoogleAnalyticsUtil.CreateParams("JK212", 1),
                            isFirstTrial), ViewModel.SubjectCd, ViewModel.CourseCd, ViewModel.UnitCd, ViewModel.UnitName, ViewModel.SubunitCd, ViewModel.SubunitName),
                        ViewModel.OnlyNotClear
                ),
                ViewModel.OnlyNotClear,
                totalAnswerTime,
                totalResponseTime,
                ViewModel.QuestionCount,
                ViewModel.TotalCorrectCount,
                ViewModel.TotalClearCount,
                ViewModel.TotalAnxietyCount,
                ViewModel.TotalTimeupCount
            )
        );
    }

    protected override void OnResume()
    {
        base.OnResume();

        // The toast is shown only when IsInit is true and the view model has non-empty toast text.
        if (IsInit && !string.IsNullOrEmpty(ViewModel.ToastText))
        {
            this.ShowToast();
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press; the page closes through the same modal pop as
        // the close button instead.
        CloseButton_Clicked(this, EventArgs.Empty);

        return true;
    }

    private void ShowToast()
    {
        LoadingUtil.ShowToast(ViewModel.ToastText, Controls.UserDialogs.Maui.ToastPosition.Bottom, durationMillisec: 3000);
    }

    private void CloseButton_Clicked(object sender, EventArgs e)
    {
        this.TryInvoke(async () =>
        {
            await this.Navigation.PopModalAsync();
        }, new Base.TryInvokeOption(true, false, false, false));
    }

    private void NextSubunit_Tapped()
    {
        this.TryInvoke(async () =>
        {
            // The config is refreshed first, and SetRequestParameter must run before LoadParallel
            // because it sets which subunit the manager fetches.
            await AppStateModel.Instance.UpdateAppConfigAsync();
            SubunitInfoManager.Instance.SetRequestParameter(this.nextSubunitInfo.SubjectCd, this.nextSubunitInfo.CourseCd, this.nextSubunitInfo.UnitCd, this.nextSubunitInfo.SubunitCd);

            await DataManagerLoader.LoadParallel(SubunitInfoManager.Instance);

            // A null response or a missing SubunitInfo shows the error dialog and keeps this page
            // open, with no GA event or log sent.
            if (SubunitInfoManager.Instance.Response?.SubunitInfo == null)
            {
                await this.DisplayAlert("エラー", StringUtil.ToMultiLine(
                    "大変申し訳ありません。エラーが発生しました。",
                    "（エラーコード：AE01-0212-0001）"),
                    "閉じる"
                );
                return;
            }

            // The tap is recorded only after a successful load and before navigating away.
            this.SendGA_SubunitBtnTapped();
            this.PoolLog_NextSubunitBtnTapped();

            // ReplaceAsync swaps this result page for the new lesson instead of stacking on top of
            // it, and the loaded SubunitInfo builds its view model.
            await this.Navigation.ReplaceAsync(new LessonPage()
            {
                ViewModel = LessonDataViewModel.CreateForLesson(SubunitInfoManager.Instance.Response.SubunitInfo, false)
            });
        }, new Base.TryInvokeOption(true, true, false, true));
    }
}
