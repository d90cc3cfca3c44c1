/*
 * Runs a review pass over exam questions (screen JK414) shown in a web view, driven by a
 * LessonDataViewModel and the question-page state (Inited, Excercise, Explanation, Calcurating).
 * On the first resume it loads the current question's ReviewUrl, attaches the submit and next
 * handlers, and enters Excercise; on later resumes and on sleep it calls the JavaScript resume and
 * sleep hooks. A submit from the web content copies the answer into CurrentQuestion and switches
 * to Explanation. A next request from Explanation logs the answer, then either loads the next
 * question and returns to Excercise or, after the last question, logs the finish and pops the
 * modal. Each error callback restores a state unless the AppException asks for a retry.
 */
using ExWebView = jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExWebView;
using ExBindableProperty = jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExBindableProperty;

using QuestionSubmitAnswerEventArgs = jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests.QuestionSubmitAnswerEventArgs;
using QuestionNextEventArgs = jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests.QuestionNextEventArgs;

using ExObserver = jp.co.zenvilia.JukenKisoApp.Models.ExObserver;
using LogModel = jp.co.zenvilia.JukenKisoApp.Models.LogModel;
using UserSettingModel = jp.co.zenvilia.JukenKisoApp.Models.UserSettingModel;

using ExamDataViewModel = jp.co.zenvilia.JukenKisoApp.ViewModels.ExamDataViewModel;
using LessonDataViewModel = jp.co.zenvilia.JukenKisoApp.ViewModels.LessonDataViewModel;

using KzemiApiClient = jp.co.zenvilia.KzemiApiClient;

using GoogleAnalyticsUtil = jp.co.zenvilia.JukenKisoApp.Utils.GoogleAnalyticsUtil;
using Page = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.BasePage;
using QuestionPage = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.BaseQuestionPage;
using TryInvokeOption = jp.co.zenvilia.JukenKisoApp.Views.Pages.Base.TryInvokeOption;

using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;

/// <summary>
/// 模試演習画面(JK414)<br/>
/// </summary>
public partial class ExamReviewPage : QuestionPage
{
    //
    // Bindableプロパティ
    //
    public static readonly BindableProperty ViewModelProperty = ExBindableProperty.Create<ExamReviewPage, LessonDataViewModel>(
        nameof(ViewModel), default, BindingMode.TwoWay);

    /// <summary>
    /// Set by the result page from LessonDataViewModel.CreateForExamReview; CurrentQuestion,
    /// HasNext and MoveToNext on it drive which question is shown.
    /// </summary>
    public LessonDataViewModel ViewModel
    {
        get => (LessonDataViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }



    //
    // インスタンス値
    //
    public override string ScreenId => "JK414";
    /// <summary>
    /// Hands the XAML ReviewWebView to the base question page, which reads it through this
    /// override.
    /// </summary>
    protected override ExWebView ContentWebView => ReviewWebView;


    //========================================================================//
    //
    // 初期化
    //
    //========================================================================//

    public ExamReviewPage()
    {
        InitializeComponent();
    }

    // [OnEvent] OnResume --------------------------------
    protected override void OnResume()
    {
        base.OnResume();

        // Handlers are attached only in this branch; the else branch never subscribes, so resumes
        // that take it add no duplicate handlers.
        if (IsInit)
        {
            // 新規生成時のみ初回コンテンツロードを行う
            if (ViewModel != null)
            {
                // With a null ViewModel on the first resume nothing is loaded, no handlers are
                // attached and the state is left unchanged.
                TryInvoke(async () => await LoadQuestionUrlAsync(ViewModel.CurrentQuestion.ReviewUrl), new TryInvokeOption(preventOtherInvoke: false));

                // From here on, answers and next requests from the web content arrive only through
                // these two handlers.
                SubmitAnswerRequested += ExamReviewPage_SubmitAnswerRequested;
                NextRequested += ExamReviewPage_NextRequested;

                //
                // 画面状態　→　演習
                //
                ChangeState(LessonState.Excercise);
            }
        }
        else
        {
            // js側アプリ再開
            TryInvoke(async () =>
            {
                // On resumes outside the IsInit branch the page is not reloaded; the web content
                // is only told to resume.
                await ExecJsAppResume();
            }, option: new TryInvokeOption(false, false, true, false, null, null, null, null));
        }

        // Googleを出力する
        SendGA_DisplayPage();
    }

    // [OnEvent] OnSleep --------------------------------
    protected override void OnSleep()
    {
        base.OnSleep();
        // Mirrors the resume call so the web content is paused while the app sleeps.
        TryInvoke(async () =>
        {
            await ExecJsAppSleep();
        }, option: new TryInvokeOption(false, false, true, false, null, null, null, null));
    }



    //========================================================================//
    //
    // イベント処理
    //
    //========================================================================//

    // [OnEvent] CloseButton Clicked --------------------------------
    void CloseButton_Clicked(object sender, EventArgs e)
    {
        // 演習中以外でdeny
        if (CurrentState == LessonState.Inited ||
            CurrentState == LessonState.Calcurating)
        {
            // Clicks are ignored while Inited or Calcurating, so a second tap during the
            // confirmation dialog does nothing.
            return;
        }

        // Switching to Calcurating before the dialog makes both this method and
        // ExamReviewPage_NextRequested reject input while the user decides.
        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (!await DisplayAlert("復習をやめますか？", "結果画面に戻ります。",
                        "復習をやめる", "キャンセル"))
            {
                // 計算中のまま処理が終わったら演習に戻す
                if (CurrentState == LessonState.Calcurating)
                {
                    // PrevState is restored only if the state is still Calcurating, so a state set
                    // by other code while the dialog was open is left in place.
                    ChangeState(PrevState);
                }
                return;
            }

            // Confirming closes the review and returns to the result page below it.
            await Navigation.PopModalAsync();
        }, option: new TryInvokeOption(true, false, false, false, null,
            async (Exception exception) =>
            {
                // 再試行でない時は演習に戻す
                if (exception is KzemiApiClient.Exceptions.AppException ae &&
                    ae.NextOperation != "retry")
                {
                    // Returning true tells TryInvoke this callback dealt with the error; the state
                    // is only restored when the AppException does not ask for a retry.
                    ChangeState(PrevState);
                }

                // モーダルページを閉じるので処理を止める
                return await Task.FromResult(true);
            }, null, null));
    }

    // [OnEvent] 回答送信要求 --------------------------------
    private void ExamReviewPage_SubmitAnswerRequested(object? sender, QuestionSubmitAnswerEventArgs e)
    {
        // A submit while the explanation is showing is ignored, so the answer already stored for
        // the current question is not overwritten.
        if (CurrentState == LessonState.Explanation)
        {
            return;
        }

        TryInvoke(() =>
        {
            if (ViewModel != null)
            {
                // Result 1 marks the answer correct; any other value, for example 0 or 2, is
                // stored as incorrect.
                ViewModel.CurrentQuestion.IsCorrect = e.Result == 1;
                ViewModel.CurrentQuestion.QuestionPattern = e.QuestionPattern;
                ViewModel.CurrentQuestion.Shuffle = e.Shuffle;
                ViewModel.CurrentQuestion.UserAnswer = e.UserAnswer;
                ViewModel.CurrentQuestion.CorrectAnswer = e.CorrectAnswer;
            }

            // The Explanation state is what ExamReviewPage_NextRequested later requires before it
            // will advance.
            ChangeState(LessonState.Explanation);
        }, option: new TryInvokeOption(false, false, false, false, null,
            async (Exception exception) =>
            {
                // 再試行でない時は演習に戻す
                if (exception is KzemiApiClient.Exceptions.AppException ae &&
                    ae.NextOperation != "retry")
                {
                    // On a non-retry AppException the page goes back to Excercise so the question
                    // can be answered again.
                    ChangeState(LessonState.Excercise);
                }

                // 表示が変わるのでエラー側の処理は停止する
                return await Task.FromResult(true);
            }, null, null));
    }

    // [OnEvent] 次へ要求 --------------------------------
    private void ExamReviewPage_NextRequested(object? sender, QuestionNextEventArgs e)
    {
        // 解説中以外でdeny
        if (CurrentState != LessonState.Explanation)
        {
            // Next requests outside Explanation are dropped, so a question cannot be skipped
            // before its answer is submitted.
            return;
        }

        // Calcurating blocks repeated next taps and close clicks until this step finishes or an
        // error restores a state.
        ChangeState(LessonState.Calcurating);

        TryInvoke(async () =>
        {
            if (ViewModel != null)
            {
                // AnxietyFlg 1 sets IsAnxiety; any other value clears it.
                ViewModel.CurrentQuestion.IsAnxiety = e.AnxietyFlg == 1;

                // Logging runs before MoveToNext because both methods read CurrentQuestion, which
                // still refers to the question just answered.
                PoolLog_AnswerQuestion();
                SendGA_AnswerQuestion();

                if (ViewModel.HasNext)
                {
                    // 次の問題を表示してWeb側を初期化する
                    ViewModel.CurrentQuestion.IsAnswered = true;
                    // IsAnswered is set on the answered question before the move, since
                    // CurrentQuestion refers to the next one afterwards.
                    ViewModel.MoveToNext();

                    // WebView速度改善のため50msウエイト
                    await Task.Delay(50);

                    // Loads the ReviewUrl of the question MoveToNext just made current.
                    LoadQuestionUrlAsync(ViewModel.CurrentQuestion.ReviewUrl);

                    //
                    // 画面状態　→　演習
                    //
                    ChangeState(LessonState.Excercise);
                }
                else
                {
                    // Reached only after the last question, when HasNext is false; the finish log
                    // and GA event are sent before the modal closes.
                    PoolLog_FinishReview();
                    SendGA_FinishReview();

                    // 解説終了時モーダル終了で戻る
                    await Navigation.PopModalAsync();
                }
            }
            else
            {
                //
                // 画面状態　→　演習
                //
                ChangeState(LessonState.Excercise);
            }
        }, option: new TryInvokeOption(true, true, false, false, null,
            async (Exception exception) =>
            {
                // 再試行でない時は解説に戻す
                if (exception is KzemiApiClient.Exceptions.AppException ae &&
                    ae.NextOperation != "retry")
                {
                    // A non-retry error returns the page to Explanation, so the user can press
                    // next again.
                    ChangeState(LessonState.Explanation);
                }

                // 表示が変わるのでエラー側の処理は停止する
                return await Task.FromResult(true);
            }, null, null));
    }

    //========================================================================//
    //
    // ログ出力処理
    //
    //========================================================================//

    /// <summary>
    /// 模試演習画面回答時のログを出力
    /// </summary>
    private void PoolLog_AnswerQuestion()
    {
        if (ViewModel != null)
        {
            // CorrectRate is formatted with one decimal place, so a rate of 65 is sent as "65.0".
            Dictionary<string, string> extra = new()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "question_cd", ViewModel.CurrentQuestion.QuestionCd },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
                { "value", ViewModel.CurrentQuestion.UserAnswerValue },
                { "senior_correct_rate", ViewModel.CurrentQuestion.CorrectRate.ToString("F1") },
            };
            // result is "1" for a correct answer and "0" otherwise, based on the IsCorrect value
            // set by the submit handler.
            LogModel.Instance.Pool(
                screenId: "JK414",
                action: "BTDW",
                @object: "next",
                subject: ViewModel.SubjectCd,
                result: ViewModel.CurrentQuestion.IsCorrect ? "1" : "0",
                tags: extra
            );
        }
    }

    /// <summary>
    /// 復習終了時のログを出力
    /// </summary>
    private void PoolLog_FinishReview()
    {
        // Reports TotalCorrectCount from the lesson view model together with QuestionCount.
        if (ViewModel != null)
        {
            // Tags hold only exam identifiers and the course code; the totals go as separate Pool
            // arguments.
            Dictionary<string, string> extra = new()
            {
                { "exam_cd", ViewModel.ExamCd },
                { "exam_name", ViewModel.ExamName },
                { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
            };
            // Log
            LogModel.Instance.Pool(
                screenId: "JK414",
                action: "BTDW",
                @object: "finish",
                subject: ViewModel.SubjectCd,
                correctCount: ViewModel.TotalCorrectCount,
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
    /// 模試演習画面表示時のGoogleAnalyticsデータを送信
    /// </summary>
    private void SendGA_DisplayPage()
    {
        // ページ表示
        if (ViewModel != null)
        {
            // Sent on every resume, including the first, with the exam identifiers and the
            // question count.
            GoogleAnalyticsUtil.TrackEvent("display_page", GoogleAnalyticsUtil.AppendParams(
                            GoogleAnalyticsUtil.AppendExamParams(
                                GoogleAnalyticsUtil.CreateParams("JK414"),
                                ViewModel.SubjectCd,
                                ViewModel.ExamCd,
                                ViewModel.ExamName
                            ),
                            "question_count", ViewModel.QuestionCount
            ));
        }
    }

    /// <summary>
    /// 回答時のGoogleAnalyticsデータを送信
    /// </summary>
    private void SendGA_AnswerQuestion()
    {
        if (ViewModel != null)
        {
            // Shuffle is converted with ToString and sent together with the answer, pattern,
            // correctness and correct rate of the question just answered.
            GoogleAnalyticsUtil.TrackEvent("answer_question", GoogleAnalyticsUtil.AppendExamQuestionResultParams(
                        GoogleAnalyticsUtil.CreateParams("JK414"),
                        ViewModel.SubjectCd,
                        ViewModel.ExamCd,
                        ViewModel.ExamName,
                        ViewModel.CurrentQuestion.QuestionCd,
                        ViewModel.CurrentQuestion.QuestionTitle,
                        ViewModel.CurrentQuestion.UserAnswerValue,
                        ViewModel.CurrentQuestion.QuestionPattern,
                        ViewModel.CurrentQuestion.Shuffle.ToString(),
                        ViewModel.CurrentQuestion.IsCorrect,
                        ViewModel.CurrentQuestion.CorrectRate
            ));
        }
    }

    /// <summary>
    /// 復習終了時のGoogleAnalyticsデータを送信
    /// </summary>
    private void SendGA_FinishReview()
    {
        // Like the finish log, it reports TotalCorrectCount as correct_count next to
        // question_count.
        if (ViewModel != null)
        {
            // 復習終了
            GoogleAnalyticsUtil.TrackEvent("finish_review", GoogleAnalyticsUtil.AppendParams(
                        GoogleAnalyticsUtil.AppendParams(
                            GoogleAnalyticsUtil.AppendExamParams(
                                GoogleAnalyticsUtil.CreateParams("JK414"),
                                ViewModel.SubjectCd,
                                ViewModel.ExamCd,
                                ViewModel.ExamName
                            ),
                            "question_count", ViewModel.QuestionCount
                        ),
                        "correct_count", ViewModel.TotalCorrectCount
            ));
        }
    }
}
