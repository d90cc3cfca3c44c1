/*
 * Shows the result of a finished mock exam (screen JK412) from an ExamDataViewModel set through a
 * two-way bindable property. On each resume it may show a toast, then pools a display log and
 * sends a Google Analytics display event. Tapping a question row moves the shared view model to
 * that question and opens ExamExplanationPage modally with the same view model instance. The
 * review button derives a LessonDataViewModel from it for ExamReviewPage. An evaluation-criteria
 * overlay is opened and closed by toggling PageOverlayArea.IsVisible, and each handler that does
 * work runs it through the base page's TryInvoke.
 */
using ExClickableContentView = jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExClickableContentView;
using ExClickableGrid = jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExClickableGrid;
using ExBindableProperty = jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExBindableProperty;

using ExObserver = jp.co.zenvilia.JukenKisoApp.Models.ExObserver;
using LogModel = jp.co.zenvilia.JukenKisoApp.Models.LogModel;
using UserSettingModel = jp.co.zenvilia.JukenKisoApp.Models.UserSettingModel;

using LessonDataViewModel = jp.co.zenvilia.JukenKisoApp.ViewModels.LessonDataViewModel;
using ExamDataViewModel = jp.co.zenvilia.JukenKisoApp.ViewModels.ExamDataViewModel;
using ExamQuestionItem = jp.co.zenvilia.JukenKisoApp.ViewModels.Data.ExamQuestionItem;

using LoadingUtil = jp.co.zenvilia.JukenKisoApp.Utils.LoadingUtil;
using GoogleAnalyticsUtil = jp.co.zenvilia.JukenKisoApp.Utils.GoogleAnalyticsUtil;
using Page = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.BasePage;
using BaseNavigationPage = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.BaseNavigationPage;
using TryInvokeOption = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.TryInvokeOption;

using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;

/// <summary>
/// 模試結果(JK412)<br/>
/// </summary>
public partial class ExamResultPage : Page
{
    //
    // Bindableプロパティ
    //
    public static readonly BindableProperty ViewModelProperty = ExBindableProperty.Create<ExamResultPage, ExamDataViewModel>(
        nameof(ViewModel), default, BindingMode.TwoWay);

    /// <summary>
    /// Backed by ViewModelProperty so XAML can bind it two-way; the resume logic, every log and GA
    /// method and both navigation handlers read this one instance.
    /// </summary>
    public ExamDataViewModel ViewModel
    {
        get => (ExamDataViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }



    //
    // インスタンス値
    //
    public override string ScreenId => "JK412";

    /// <summary>画面前遷移元<br />
    /// ログ出力に使用</summary>
    public string? Referer { get; set; }



    //========================================================================//
    //
    // 初期化
    //
    //========================================================================//

    public ExamResultPage()
    {
        // PageOverlayArea and the other named XAML elements are assigned here, so the handlers
        // below depend on this call having run first.
        InitializeComponent();
    }



    //========================================================================//
    //
    // イベント処理
    //
    //========================================================================//

    // [OnEvent] On Back Button Pressed --------------------------------
    protected override bool OnBackButtonPressed()
    {
        TryInvoke(() =>
        {
            // When the overlay is hidden the back press does nothing at all.
            if (PageOverlayArea.IsVisible)
            {
                // 評価基準Overlayが表示されていたら閉じて処理を抜ける
                PageOverlayArea.IsVisible = false;
            }
        }, option: new TryInvokeOption(true, false, false, false, null, null, null, null));
        // Always true, so MAUI treats the hardware back press as handled and it never leaves this
        // page; within this page only CloseButton_Clicked pops the modal.
        return true;
    }

    // [OnEvent] OnResume --------------------------------
    protected override void OnResume()
    {
        base.OnResume();

        // 初回表示時のトースト表示
        if (IsInit && !string.IsNullOrEmpty(ViewModel.ToastText))
        {
            // Runs only while IsInit is set and ToastText is neither null nor empty; otherwise no
            // toast is shown on this resume.
            ShowToast();
        }
        // Log/Googleを出力する
        PoolLog_DisplayPage();
        // Both display events fire on every resume, not just the first, so returning from the
        // explanation or review page records another display.
        SendGA_DisplayPage();
    }

    private void ShowToast()
    {
        // Passes the view model's text straight to LoadingUtil.
        LoadingUtil.ShowToast(ViewModel.ToastText);
    }

    // [OnEvent] EvaluationCriteriaButton Clicked --------------------------------
    void EvaluationCriteriaButton_Clicked(object sender, EventArgs e)
    {
        // Only sets visibility; the overlay is closed by OverlayCloseButton_Clicked or the back
        // button.
        TryInvoke(() =>
        {
            // 評価基準Overlayを開く
            PageOverlayArea.IsVisible = true;
        }, option: new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    // [OnEvent] OverlayCloseButton Clicked --------------------------------
    void OverlayCloseButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(() =>
        {
            // Hides the evaluation-criteria overlay; nothing else on the page changes.
            PageOverlayArea.IsVisible = false;
        }, option: new TryInvokeOption(true, false, false, false, null, null, null, null));
    }

    // [OnEvent] OverlayTapped --------------------------------
    private void OverlayTapped(object sender, EventArgs e)
    {
        // 特に処理不要
    }

    // [OnEvent] ExamQuestionListItem Clicked --------------------------------
    void ExamQuestionListItem_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // The row's CommandParameter carries its ExamQuestionItem; a click from any other
            // sender type, or with another parameter type, is ignored without error.
            if (sender is ExClickableGrid grid &&
                grid.CommandParameter is ExamQuestionItem selected)
            {
                // MoveTo must run before logging and navigation, because both read
                // ViewModel.CurrentQuestion rather than the clicked item; the log, the GA event
                // and the explanation page all follow the index set here.
                ViewModel.MoveTo(selected.Index);

                PoolLog_SelectQuestion(ViewModel.CurrentQuestion);
                SendGA_SelectQuestion(ViewModel.CurrentQuestion);

                // The explanation page receives the same ExamDataViewModel reference, so both
                // pages read and write one object; it is wrapped in a BaseNavigationPage and
                // pushed as a modal.
                await Navigation.PushModalAsync(new BaseNavigationPage(new ExamExplanationPage()
                {
                    ViewModel = ViewModel,
                }));
            }
        }, option: new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    // [OnEvent] ReviewButton Clicked --------------------------------
    void ReviewButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // The log and GA event are sent before the push, so they are recorded even if
            // navigation then fails.
            PoolLog_StartReview();
            SendGA_StartReview();

            // The review page gets a LessonDataViewModel built by CreateForExamReview from this
            // page's view model, not the ExamDataViewModel itself.
            await Navigation.PushModalAsync(new BaseNavigationPage(new ExamReviewPage()
            {
                ViewModel = LessonDataViewModel.CreateForExamReview(ViewModel),
            }));
        }, option: new TryInvokeOption(true, true, false, false, null, null, null, null));
    }

    // [OnEvent] Close Button Clicked --------------------------------
    void CloseButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // Closes this result page, which is itself expected to be on the modal stack.
            await Navigation.PopModalAsync();
        }, option: new TryInvokeOption(true, false, false, false, null, null, null, null));
    }


    //========================================================================//
    //
    // ログ出力処理
    //
    //========================================================================//

    /// <summary>
    /// 模試結果画面表示時のログを出力
    /// </summary>
    private void PoolLog_DisplayPage()
    {
        // Each log and GA method here does nothing when ViewModel is null.
        if (ViewModel != null)
        {
            // Tag values must be strings, so the correct-rate and time evaluations are converted
            // with ToString.
            Dictionary<string, string> extra = new()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
                { "total_evaluation", ViewModel.GetTotalEvaluation() },
                { "correct_rate_evaluation", ViewModel.GetCorrectRateEvaluation().ToString() },
                { "time_evaluation", ViewModel.GetTimeEvaluation().ToString() },
            };
            // Referer is attached only while IsInit is true, so the display log from a later
            // resume carries a null referer.
            LogModel.Instance.Pool(
                screenId: "JK412",
                action: "DISP",
                subject: ViewModel.SubjectCd,
                firstTrial: ViewModel.IsFirstTrial,
                result: null,
                correctCount: ViewModel.CorrectCount,
                questionCount: ViewModel.QuestionCount,
                trialTime: ViewModel.TrialTime,
                referer: IsInit ? Referer : null,
                tags: extra
            );
        }
    }

    /// <summary>
    /// 選択した問題情報のログを出力
    /// </summary>
    /// <param name="selected">選択した問題情報</param>
    private void PoolLog_SelectQuestion(ExamQuestionItem selected)
    {
        if (ViewModel != null)
        {
            // highlight is sent as "1" when the item is highlighted and "0" otherwise.
            Dictionary<string, string> extra = new()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "question_cd", selected.QuestionCd },
                { "highlight", selected.IsHighLight ? "1" : "0" },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
            };
            // Log
            LogModel.Instance.Pool(
                screenId: "JK412",
                action: "BTDW",
                @object: "explanation",
                subject: ViewModel.SubjectCd,
                tags: extra
            );
        }
    }

    /// <summary>
    /// 復習開始時のログを出力
    /// </summary>
    private void PoolLog_StartReview()
    {
        if (ViewModel != null)
        {
            // Carries only exam identifiers; the correct and question counts go as separate Pool
            // arguments.
            Dictionary<string, string> extra = new()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
            };
            // Log
            LogModel.Instance.Pool(
                screenId: "JK412",
                action: "BTDW",
                @object: "review",
                subject: ViewModel.SubjectCd,
                correctCount: ViewModel.CorrectCount,
                questionCount: ViewModel.QuestionCount,
                tags: extra
            );
        }
    }


    //========================================================================//
    //
    // GA
    //
    //========================================================================//
    /// <summary>
    /// 模試結果画面表示時のGoogleAnalyticsデータを送信
    /// </summary>
    private void SendGA_DisplayPage()
    {
        if (ViewModel != null)
        {
            // Parameters are built inside-out: CreateParams starts the set for JK412, then the
            // first-trial flag, the referer and finally the exam's counts and evaluations are
            // appended, each Append call taking the result of the one inside it.
            GoogleAnalyticsUtil.TrackEvent("display_page", GoogleAnalyticsUtil.AppendExamEvaluationParams(
                    GoogleAnalyticsUtil.AppendRefererParams(
                        GoogleAnalyticsUtil.AppendFirstTrialParams(
                            GoogleAnalyticsUtil.CreateParams("JK412"),
                            ViewModel.IsFirstTrial
                        ),
                        Referer
                    ),
                    ViewModel.SubjectCd,
                    ViewModel.ExamCd,
                    ViewModel.ExamName,
                    ViewModel.TrialTime,
                    ViewModel.QuestionCount,
                    ViewModel.CorrectCount,
                    ViewModel.CorrectCount,
                    ViewModel.GetTotalEvaluation(),
                    ViewModel.GetCorrectRateEvaluation(),
                    ViewModel.GetTimeEvaluation()
            ));
        }
    }

    /// <summary>
    /// 問題選択時のGoogleAnalyticsデータを送信
    /// </summary>
    /// <param name="selected">選択した問題情報</param>
    private void SendGA_SelectQuestion(ExamQuestionItem selected)
    {
        if (ViewModel != null)
        {
            // Uses the clicked item's code and title with the same "1"/"0" highlight flag as the
            // pooled log, so both records describe the one question.
            GoogleAnalyticsUtil.TrackEvent("select_question",
                GoogleAnalyticsUtil.AppendParams(
                    GoogleAnalyticsUtil.AppendExamQuestionParams(
                        GoogleAnalyticsUtil.CreateParams("JK412"),
                        ViewModel.SubjectCd,
                        ViewModel.ExamCd,
                        ViewModel.ExamName,
                        selected.QuestionCd,
                        selected.QuestionTitle
                    ),
                    "highlight", selected.IsHighLight ? "1" : "0"
                )
            );
        }
    }

    /// <summary>
    /// 復習開始時のGoogleAnalyticsデータを送信
    /// </summary>
    private void SendGA_StartReview()
    {
        if (ViewModel != null)
        {
            // Two AppendParams calls add question_count and then correct_count onto the exam
            // parameters built in the innermost call.
            GoogleAnalyticsUtil.TrackEvent("start_review",
                GoogleAnalyticsUtil.AppendParams(
                    GoogleAnalyticsUtil.AppendParams(
                        GoogleAnalyticsUtil.AppendExamParams(
                            GoogleAnalyticsUtil.CreateParams("JK412"),
                            ViewModel.SubjectCd,
                            ViewModel.ExamCd,
                            ViewModel.ExamName
                        ),
                        "question_count", ViewModel.QuestionCount
                    ),
                    "correct_count", ViewModel.CorrectCount
                )
            );
        }
    }
}
