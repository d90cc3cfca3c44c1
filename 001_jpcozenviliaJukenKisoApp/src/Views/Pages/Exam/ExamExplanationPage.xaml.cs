/*
 * Shows the explanation of one exam question in a WebView inside a modal page, and lets the
 * learner step to the previous or next question or close the modal. All data comes from the bound
 * ExamDataViewModel. Each move loads the target question's ExplanationUrl first and only then
 * moves the view model's current question. The base page's CurrentState acts as a gate: handlers
 * run only in Explanation and switch to Calcurating while busy, so taps during a load are ignored.
 * Showing a question or moving to another one pools an app log and sends a Google Analytics event.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Storage;
using System.Runtime.CompilerServices;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;

public partial class ExamExplanationPage : BaseQuestionPage
{
    /// <summary>
    /// ViewModel ExamDataViewModel型
    /// </summary>
    public static readonly BindableProperty ViewModelProperty = ExBindableProperty.Create<ExamExplanationPage, ExamDataViewModel?>(
        nameof(ViewModel),
        null,
        defaultBindingMode: BindingMode.OneWay);
    /// <summary>
    /// Null until the opener assigns a view model; the handlers below skip their work while it is
    /// null.
    /// </summary>
    public ExamDataViewModel? ViewModel
    {
        get => (ExamDataViewModel?)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }


    /// <summary>
    /// 画面ID
    /// </summary>
    public override string ScreenId => "JK413";

    /// <summary>
    /// 問題WebViewへの参照を返す
    /// </summary>
    protected override ExWebView ContentWebView => ExplanationWebView;


    /// <summary>
    /// コンストラクタ
    /// 解説画面を生成する
    /// </summary>
    public ExamExplanationPage()
    {
        InitializeComponent();
    }


    /// <summary>
    /// 画面が表示されようとした際の処理
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();
        // When IsInit is true, the current question's explanation is loaded, logged and tracked,
        // and the page enters Explanation; otherwise the web content is only told that the app
        // resumed, with no reload.
        if (IsInit)
        {
            if (ViewModel != null)
            {
                TryInvoke(async () => await LoadQuestionUrlAsync(ViewModel.CurrentQuestion.ExplanationUrl), new TryInvokeOption(preventOtherInvoke: false));
                this.PoolLog_DisplayPage(ViewModel.CurrentQuestion);
                this.SendGA_DisplayPage(ViewModel.CurrentQuestion);
                // Entering Explanation is what lets the Prev, Next and Close handlers act, since
                // each of them returns early in any other state.
                ChangeState(LessonState.Explanation);
            }
        }
        else
        {
            // ShowLoading is false, so this resume notification shows no busy screen.
            this.TryInvoke(
                async () =>
                {
                    // Jsにリジュームイベント通知
                    await ExecJsAppResume();
                },
                new TryInvokeOption()
                {
                    ShowLoading = false,
                    PreventOtherInvoke = false
                }
            );
        }
    }


    /// <summary>
    /// 画面が非表示になるときの処理
    /// </summary>
    protected override void OnSleep()
    {
        base.OnSleep();
        // Shows no busy screen, so going into the background is not blocked by an overlay.
        this.TryInvoke(
             async () =>
             {
                 // Jsにスリープイベント通知
                 await ExecJsAppSleep();
             },
             new TryInvokeOption()
             {
                 ShowLoading = false,
                 PreventOtherInvoke = false
             }
         );
    }


    /// <summary>
    /// デバイスの戻るボタンのイベントを受け取る
    /// </summary>
    /// <returns></returns>
    protected override bool OnBackButtonPressed()
    {
        // 閉じるボタンを押したときと同じ処理を行う
        this.CloseButton_Clicked(this, EventArgs.Empty);
        // Returning true marks the back press as handled, so the platform does not pop the page
        // itself; closing then goes through CloseButton_Clicked with its logging and state guard.
        return true;
    }


    /// <summary>
    /// 「前の問題」ボタンが押されたときの処理
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">Event arguments for the event.</param>
    private void PrevQuestion_Clicked(object sender, EventArgs e)
    {
        // Ignores taps unless the page is idle in Explanation; for example, a second tap during a
        // load finds Calcurating and returns.
        if (CurrentState != LessonState.Explanation)
        {
            return;
        }
        // Locks the page before the async work starts, so neither this button nor another one can
        // begin a second move.
        ChangeState(LessonState.Calcurating);

        this.TryInvoke(
            async () =>
            {
                if (ViewModel != null)
                {
                    if (!ViewModel.HasPrev)
                    {
                        // At the first question there is nothing to load, so the page is unlocked
                        // again and no log or event is sent.
                        ChangeState(LessonState.Explanation);
                        return;
                    }

                    // Both items are captured before the move, because after MoveToPrev
                    // CurrentQuestion already points at the new one, while GA needs the old one as
                    // referer.
                    var before = ViewModel.CurrentQuestion;
                    var after = ViewModel.PrevQuestion;

                    // The WebView loads before the view model moves; if the load throws,
                    // MoveToPrev is skipped and the view model still matches what is on screen.
                    await this.LoadQuestionUrlAsync(after.ExplanationUrl);
                    ViewModel.MoveToPrev();
                    this.PoolLog_DisplayPage(ViewModel.CurrentQuestion);
                    this.SendGA_GoPrev(before, after);
                }
                ChangeState(LessonState.Explanation);
            },
            new TryInvokeOption()
            {
                ShowLoading = true,
                OnError = async (exception) =>
                {
                    // The page is unlocked here only by an AppException whose NextOperation is not
                    // "retry"; after a retry, or after any other exception type, the state stays
                    // Calcurating.
                    if (exception is AppException apex)
                    {
                        if (apex.NextOperation != "retry")
                        {
                            ChangeState(LessonState.Explanation);
                        }
                    }
                    return await Task.FromResult(true);
                },
            }
        );
    }


    /// <summary>
    /// 「次の問題」ボタンが押されたときの処理
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">Event arguments for the event.</param>
    private void NextQuestion_Clicked(object sender, EventArgs e)
    {
        // Uses the same guard and lock as the previous-question handler, so a double tap cannot
        // advance two questions.
        if (CurrentState != LessonState.Explanation)
        {
            return;
        }
        ChangeState(LessonState.Calcurating);

        this.TryInvoke(
            async () =>
            {
                if (ViewModel != null)
                {
                    if (!ViewModel.HasNext)
                    {
                        ChangeState(LessonState.Explanation);
                        return;
                    }

                    var before = ViewModel.CurrentQuestion;
                    var after = ViewModel.NextQuestion;

                    // Loads before MoveToNext for the same reason as in PrevQuestion_Clicked.
                    await this.LoadQuestionUrlAsync(after.ExplanationUrl);
                    ViewModel.MoveToNext();
                    this.PoolLog_DisplayPage(ViewModel.CurrentQuestion);
                    this.SendGA_GoNext(before, after);
                }
                ChangeState(LessonState.Explanation);
            },
            new TryInvokeOption()
            {
                ShowLoading = true,
                OnError = async (exception) =>
                {
                    // Follows the same unlock rule as the previous-question error handler.
                    if (exception is AppException apex)
                    {
                        if (apex.NextOperation != "retry")
                        {
                            ChangeState(LessonState.Explanation);
                        }
                    }
                    return await Task.FromResult(true);
                },
            }
        );
    }


    /// <summary>
    /// 「×」ボタンが押されたときの処理
    /// </summary>
    private void CloseButton_Clicked(object sender, EventArgs e)
    {
        // The device back button also reaches this method, so both paths share this guard.
        if (CurrentState != LessonState.Explanation)
        {
            return;
        }
        ChangeState(LessonState.Calcurating);

        this.TryInvoke(
            async () =>
            {
                // Logs before popping, while ViewModel is still set; on success the state is left
                // at Calcurating because the modal is gone.
                this.PoolLog_Close();
                await Navigation.PopModalAsync();       // Modalを閉じる
            },
            new TryInvokeOption()
            {
                ShowLoading = true,
                OnError = async (exception) =>
                {
                    if (exception is AppException apex)
                    {
                        if (apex.NextOperation != "retry")
                        {
                            ChangeState(LessonState.Explanation);
                        }
                    }
                    return await Task.FromResult(true);
                },
            }
        );
    }


    /// <summary>
    /// ページ表示時のログ送信
    /// </summary>
    /// <param name="question"></param>
    private void PoolLog_DisplayPage(ExamQuestionItem question)
    {
        if (ViewModel != null)
        {
            // highlight is sent as "1" or "0" from IsHighLight; the other tags come from the view
            // model and the user's course setting.
            var detailLogParam = new Dictionary<string, string>()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "question_cd", question.QuestionCd },
                { "highlight", question.IsHighLight? "1":"0" },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
            };
            LogModel.Instance.Pool(ScreenId, "DISP", "question", ViewModel.SubjectCd, tags: detailLogParam);
        }
    }


    /// <summary>
    /// 閉じる操作時のログ送信
    /// </summary>
    private void PoolLog_Close()
    {
        if (ViewModel != null)
        {
            var detailLogParam = new Dictionary<string, string>()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
            };
            // Close is pooled as a button action (BTDW) with the exam tags only, without a
            // question code.
            LogModel.Instance.Pool(ScreenId, "BTDW", "close", ViewModel.SubjectCd, tags: detailLogParam);
        }
    }


    /// <summary>
    /// ページ表示時のGoogleAnalyticsイベント送信を行う
    /// </summary>
    private void SendGA_DisplayPage(ExamQuestionItem question)
    {
        if (ViewModel != null)
        {
            // CreateParams with ScreenId gives the base parameter set, and the subject, exam and
            // question fields of the shown question are appended to it.
            GoogleAnalyticsUtil.TrackEvent("display_page", GoogleAnalyticsUtil.AppendExamQuestionParams(
                GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
                ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, question.QuestionCd, question.QuestionTitle));
        }
    }


    /// <summary>
    /// 「前の問題」ボタン操作時のGoogleAnalyticsイベント送信を行う
    /// </summary>
    private void SendGA_GoPrev( ExamQuestionItem bofore, ExamQuestionItem after)
    {
        if (ViewModel != null)
        {
            // Parameters are built inside out: the base set, then the question left as referer,
            // then the new question as target, then the exam fields and the new question's code
            // and title.
            GoogleAnalyticsUtil.TrackEvent(
                "go_prev",
                GoogleAnalyticsUtil.AppendExamQuestionParams(
                    GoogleAnalyticsUtil.AppendTargetParams(
                        GoogleAnalyticsUtil.AppendRefererParams(GoogleAnalyticsUtil.CreateParams(ScreenId, 1), bofore.QuestionCd),
                        after.QuestionCd),
                    ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, after.QuestionCd, after.QuestionTitle));
        }
    }


    /// <summary>
    /// 「次の問題」ボタン操作時のGoogleAnalyticsイベント送信を行う
    /// </summary>
    private void SendGA_GoNext(ExamQuestionItem bofore, ExamQuestionItem after)
    {
        if (ViewModel != null)
        {
            // Uses the same layering as go_prev, with the event name go_next.
            GoogleAnalyticsUtil.TrackEvent(
                "go_next",
                GoogleAnalyticsUtil.AppendExamQuestionParams(
                    GoogleAnalyticsUtil.AppendTargetParams(
                        GoogleAnalyticsUtil.AppendRefererParams(GoogleAnalyticsUtil.CreateParams(ScreenId, 1), bofore.QuestionCd),
                        after.QuestionCd),
                    ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, after.QuestionCd, after.QuestionTitle));
        }
    }
}
