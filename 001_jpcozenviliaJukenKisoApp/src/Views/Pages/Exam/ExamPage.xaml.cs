/*
 * Runs one exam in a web view, showing one question at a time from the bound view model and
 * letting the user step back and forth, jump from a progress overlay, grade and submit, or abandon
 * the exam. Every user action follows the same pattern. It runs only in the Excercise state,
 * switches to Calcurating so further taps are ignored, and does its work inside TryInvoke. It
 * returns to Excercise when it finishes, or when it fails with an AppException whose next
 * operation is not Retry. Before any move or grading, the answers entered on the web page are read
 * back through ExecJsAppAnswerGet and applied to the view model. Lifecycle events start, pause and
 * resume the view model's timer and forward sleep and resume to the page's script, except while
 * grading is under way.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests;
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Components;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using System.Collections.Generic;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ExamPage : BaseQuestionPage
{
    /// <summary>
    /// Holds the questions, the current position and the timer. After grading, the same instance is
    /// handed to ExamResultPage.
    /// </summary>
    public ExamDataViewModel ViewModel
    {
        get => (ExamDataViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }
    /// <summary>
    /// Backing store for ViewModel, registered for ExamPage under the name "ViewModel" with the
    /// ExamDataViewModel type.
    /// </summary>
    public static readonly BindableProperty ViewModelProperty =
        ExBindableProperty.Create<ExamPage, ExamDataViewModel>(nameof(ViewModel));

    // GA用スクリーンID
    public override string ScreenId => "JK411";

    /// <summary>
    /// Hands the base page the web view declared in XAML as the content web view.
    /// </summary>
    protected override ExWebView ContentWebView => ExamWebView;

    /// <summary>
    /// Set to true once grading has been confirmed, so OnResume and OnSleep leave the timer and the
    /// page script alone during grading and navigation. Only the grading error handler sets it back
    /// to false.
    /// </summary>
    private bool isQuitAnswerRunning = false; // 回答を完了

    public ExamPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// On first display this loads the current question and starts the timer. On later resumes it
    /// resumes the timer and the script.
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();

        // 初回画面表示
        if (IsInit)
        {
            // With no view model on first display, nothing is loaded, the timer is not started and
            // the state is not changed.
            if (ViewModel != null)
            {
                // The load is awaited, so the timer starts and the state moves to Excercise only
                // after the page has loaded.
                TryInvoke(async () =>
                {
                    await LoadQuestionUrlAsync(ViewModel.CurrentQuestion.ExamUrl);
                    // The reset comes before the start, so the timer counts from zero for this
                    // exam.
                    ViewModel.Timer?.Reset();
                    ViewModel.Timer?.Start();

                    ChangeState(LessonState.Excercise);
                }, new TryInvokeOption());
            }
        }
        else
        {
            // 回答をやめるで処理が走ってる間はスキップする
            if (!isQuitAnswerRunning)
            {
                // Resume failures are ignored, and a loading indicator is shown while the script
                // call runs.
                TryInvoke(async () =>
                {
                    ViewModel?.Timer?.Resume();

                    await ExecJsAppResume();
                }, new TryInvokeOption
                {
                    IgnoreError = true,
                    ShowLoading = true,
                });
            }
        }

        // Sent on every resume, both the first display and later returns from the background.
        SendGA_DisplayPage();
    }

    protected override void OnSleep()
    {
        base.OnSleep();

        // 回答をやめるで処理が走ってる間はスキップする
        if (!isQuitAnswerRunning)
        {
            // The timer is paused before the script is told to sleep, so time in the background is
            // not counted.
            TryInvoke(async () =>
            {
                ViewModel?.Timer?.Pause();

                await ExecJsAppSleep();
            }, new TryInvokeOption
            {
                IgnoreError = true,
                ShowLoading = true,
            });
        }
    }

    /// <summary>
    /// ハードウェア(Android)の戻る動作
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // 誤って10問目から中断しないように、目次を開く様にしておく
        QuestionProgress_CloseRequested(this, EventArgs.Empty);
        // Returning true consumes the back press, so the page is not popped. The press goes
        // through the close handler, which hides the progress overlay if it is shown and otherwise
        // only cycles the state.
        return true;
    }

    /// <summary>
    /// 前の問題へ
    /// </summary>
    void PrevQuestion_Clicked(object sender, EventArgs e)
    {
        // Repeated taps are dropped while another action holds the state at Calcurating.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (ViewModel != null)
            {
                // 現在の回答状況を更新
                var response = await ExecJsAppAnswerGet();
                // The answers are captured before leaving, so input on the current question is
                // kept in the view model.
                ViewModel.ApplyUserAnswer(response);

                // On the first question, only the answers are saved and the state is restored.
                if (!ViewModel.HasPrev)
                {
                    ChangeState(LessonState.Excercise);
                    return;
                }

                var before = ViewModel.CurrentQuestion;
                var after = ViewModel.PrevQuestion;
                // The new URL is loaded before the view model moves. If the load throws,
                // CurrentQuestion still matches what the web view shows.
                await LoadQuestionUrlAsync(after.ExamUrl);

                // ViewModelの参照する問題を切替する前に判定すること！
                ViewModel.MoveToPrev();

                // before and after were captured before the move, so the event reports the
                // question left and the question reached.
                SendGA_GoPrev(before, after);
            }

            ChangeState(LessonState.Excercise);
        }, new TryInvokeOption
        {
            OnError = async (exception) =>
            {
                // For an AppException whose next operation is Retry, or for any other exception
                // type, the state stays at Calcurating and the navigation buttons stay blocked.
                if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
                {
                    ChangeState(LessonState.Excercise);
                }

                return await Task.FromResult(true);
            },
        });
    }

    /// <summary>
    /// 次の問題へ
    /// </summary>
    void NextQuestion_Clicked(object sender, EventArgs e)
    {
        // Mirrors PrevQuestion_Clicked, but moves forward.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (ViewModel != null)
            {
                // 現在の回答状況を更新
                var response = await ExecJsAppAnswerGet();
                ViewModel.ApplyUserAnswer(response);

                // On the last question, only the answers are saved and nothing is loaded.
                if (!ViewModel.HasNext)
                {
                    ChangeState(LessonState.Excercise);
                    return;
                }

                var before = ViewModel.CurrentQuestion;
                var after = ViewModel.NextQuestion;
                // The page is loaded first, so a failed load leaves the view model on the old
                // question.
                await LoadQuestionUrlAsync(after.ExamUrl);

                // ViewModelの参照する問題を切替する前に判定すること！
                ViewModel.MoveToNext();

                SendGA_GoNext(before, after);
            }

            ChangeState(LessonState.Excercise);
        }, new TryInvokeOption
        {
            OnError = async (exception) =>
            {
                // Same recovery rule as the other handlers: the state is restored unless the error
                // asks for a retry.
                if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
                {
                    ChangeState(LessonState.Excercise);
                }

                return await Task.FromResult(true);
            },
        });
    }

    /// <summary>
    /// 大問一覧へ
    /// </summary>
    void QuestionProgress_Clicked(object sender, EventArgs e)
    {
        // Refreshes the answers and then opens the progress list.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (ViewModel != null)
            {
                // 現在の回答状況を更新
                var response = await ExecJsAppAnswerGet();
                ViewModel.ApplyUserAnswer(response);

                // The overlay is shown only after the answers are applied, so the list reflects
                // the latest input.
                ProgressListOverlay.IsVisible = true;
            }

            ChangeState(LessonState.Excercise);
        }, new TryInvokeOption
        {
            OnError = async (exception) =>
            {
                if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
                {
                    ChangeState(LessonState.Excercise);
                }

                return await Task.FromResult(true);
            },
        });
    }

    /// <summary>
    /// 大問一覧を閉じる
    /// </summary>
    void QuestionProgress_CloseRequested(object sender, EventArgs e)
    {
        // Uses the same state guard, so a back press during another action does nothing.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        TryInvoke(() =>
        {
            // Hides the overlay only when it is visible and a view model exists. Otherwise the
            // call just cycles the state.
            if (ViewModel != null && ProgressListOverlay.IsVisible)
            {
                ProgressListOverlay.IsVisible = false;
            }

            ChangeState(LessonState.Excercise);
        }, new TryInvokeOption
        {
            OnError = async (exception) =>
            {
                if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
                {
                    ChangeState(LessonState.Excercise);
                }

                return await Task.FromResult(true);
            },
        });
    }

    /// <summary>
    /// 大問を選択
    /// </summary>
    void QuestionProgress_MoveRequested(object sender, ExamProgressOverlay.MoveRequestedEventArgs e)
    {
        // Raised from the progress overlay with the question the user picked.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (ViewModel != null)
            {
                // 現在の回答状況を更新
                var response = await ExecJsAppAnswerGet();
                // The answers are applied before jumping, as in the step handlers.
                ViewModel.ApplyUserAnswer(response);

                var targetIndex = e.Question.Index;
                // Tapping the question already shown, or one that CanMoveTo rejects, loads nothing
                // and only closes the overlay.
                if (ViewModel.CurrentQuestion != e.Question && ViewModel.CanMoveTo(targetIndex))
                {
                    var before = ViewModel.CurrentQuestion;
                    var after = ViewModel.GetQuestionAt(targetIndex);
                    // The same load-then-move order as the step handlers keeps the view model and
                    // the web view in step on failure.
                    await LoadQuestionUrlAsync(after.ExamUrl);

                    // ViewModelの参照する問題を切替する前に判定すること！
                    ViewModel.MoveTo(targetIndex);

                    SendGA_JumpQuestion(before, after);
                }

                // The overlay closes whether or not a jump happened.
                ProgressListOverlay.IsVisible = false;
            }

            ChangeState(LessonState.Excercise);
        }, new TryInvokeOption
        {
            OnError = async (exception) =>
            {
                if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
                {
                    ChangeState(LessonState.Excercise);
                }

                return await Task.FromResult(true);
            },
        });
    }

    /// <summary>
    /// 回答をやめる
    /// </summary>
    void QuitAnswer_Clicked(object sender, EventArgs e)
    {
        // Grades the exam, saves and sends the results, and opens the result page.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        // Kept outside the delegate, so a second run of the same delegate skips the confirmation
        // the user already accepted.
        var alreadyDialogYes = false;
        TryInvoke(async () =>
        {
            if (!alreadyDialogYes)
            {
                // Cancelling returns to Excercise before isQuitAnswerRunning is set, so lifecycle
                // handling is unaffected.
                if (!await DisplayAlert("採点しますか？", "解答していない問題は誤答となります。", "採点する", "キャンセル"))
                {
                    ChangeState(LessonState.Excercise);
                    return;
                }

                alreadyDialogYes = true;
            }

            // Set before the script sleep and the navigation, so the OnSleep and OnResume these
            // may trigger do not resume the timer or the script.
            isQuitAnswerRunning = true;

            if (ViewModel != null)
            {
                // The script is put to sleep and the timer paused, freezing the elapsed time
                // before the results are computed.
                await ExecJsAppSleep();
                ViewModel.Timer?.Pause();

                // DB更新（enqueue_update のレスポンスを待たない）
                await AppStateModel.Instance.UpdateAppConfigAsync(enqRecord: false);

                // 回答の取得=視聴ログ記録
                var response = await ExecJsAppAnswerGet();
                // The final answers are read back after the config update, just before scoring.
                ViewModel.ApplyUserAnswer(response);

                // The results are computed here, before SaveExamResultAsync sends and stores them.
                ViewModel.CalculateResults();

                // 結果をサーバに送信・ローカルに保存
                await ViewModel.SaveExamResultAsync();

                // Study time is added only while connected and when the exam has a subject. The
                // returned message is shown as a toast either way.
                if (StudyCastModel.Instance.IsConnecting && !string.IsNullOrEmpty(ViewModel.StudyCastSubject))
                {
                    var timeAddResult = await StudyCastModel.Instance.TimeAddAsync(ViewModel.StudyCastSubject, ViewModel.TrialTime);
                    ViewModel.ToastText = timeAddResult.Message;

                    // A Disconnected status is logged and tracked in addition to showing the
                    // message.
                    if (timeAddResult.Status == StudyCastModel.TimeAddResultStatus.Disconnected)
                    {
                        PoolLog_Disconnect();
                        SendGA_Disconnect();
                    }
                }

                // The per-question logs and events run after saving, so they carry the computed
                // correctness.
                PoolLog_AnswerQuestion();
                SendGA_AnswerQuestion();
                // The result page receives this view model and records this screen as its referer.
                // The timer is stopped only after the push completes.
                await Navigation.PushAsync(new ExamResultPage
                {
                    ViewModel = ViewModel,
                    Referer = ScreenId,
                });
                ViewModel?.Timer?.Stop();
            }
        }, new TryInvokeOption(true, true, false, true, null, async (exception) =>
        {
            // When the error is not a retry, the page goes back to answering: the state is
            // restored, the lifecycle skip is cleared and the paused timer resumes.
            if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
            {
                ChangeState(LessonState.Excercise);

                isQuitAnswerRunning = false;
                ViewModel?.Timer?.Resume();
            }

            return await Task.FromResult(true);
        }, null, null));
    }

    /// <summary>
    /// 閉じるボタンを押す
    /// </summary>
    void CloseButton_Clicked(object sender, EventArgs e)
    {
        // Abandons the exam after confirmation, without saving progress.
        if (CurrentState != LessonState.Excercise) return;

        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            // On confirmation the timer stops and the modal is popped. On cancel the state returns
            // to Excercise.
            if (await DisplayAlert("テストをやめますか？", "テストをやめると取り組み中のデータは保存されません。", "テストをやめる", "キャンセル"))
            {
                ViewModel?.Timer?.Stop();

                await Navigation.PopModalAsync();
            }
            else
            {
                ChangeState(LessonState.Excercise);
            }
        }, new TryInvokeOption
        {
            OnError = async (exception) =>
            {
                if (exception is AppException appException && appException.NextOperation != Constants.AppErrorOperations.Retry)
                {
                    ChangeState(LessonState.Excercise);
                }

                return await Task.FromResult(true);
            },
        });
    }

    #region LOG

    /// <summary>
    /// Pools one submit log per question, with "1" or "0" for correctness and the correct rate
    /// formatted to one decimal, so 72.46 becomes "72.5".
    /// </summary>
    void PoolLog_AnswerQuestion()
    {
        if (ViewModel != null)
        {
            foreach (var question in ViewModel.Questions)
            {
                var options = new Dictionary<string, string>()
                {
                    { "exam_cd", ViewModel.ExamCd },
                    { "exam_name", ViewModel.ExamName },
                    { "question_cd", question.QuestionCd },
                    { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
                    { "value", question.UserAnswerValue },
                    { "senior_correct_rate", question.CorrectRate.ToString("F1") },
                };
                LogModel.Instance.Pool(
                    ScreenId,
                    Constants.LogDataSet.JukenKisoAppContentsSet,
                    Constants.LogDataSetOperation.Submit,
                    ViewModel?.SubjectCd,
                    ViewModel?.IsFirstTrial,
                    question.IsCorrect ? "1" : "0",
                    tags: options
                );
            }
        }
    }

    /// <summary>
    /// Pools a disconnect log for this screen with no extra tags.
    /// </summary>
    void PoolLog_Disconnect()
    {
        LogModel.Instance.Pool(
            ScreenId,
            Constants.LogDataSet.JukenKisoAppContentsSet,
            Constants.LogDataSetOperation.DisConnect
        );
    }

    /// <summary>
    /// Tracks the page display with the subject and exam identifiers. Nothing is sent without a
    /// view model.
    /// </summary>
    void SendGA_DisplayPage()
    {
        if (ViewModel != null) GoogleAnalyticsUtil.TrackEvent(
            GoogleAnalyticsUtil.EventNames.DisplayPage,
            GoogleAnalyticsUtil.AppendExamParams(
                GoogleAnalyticsUtil.CreateParams(ScreenId), ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName
            )
        );
    }

    /// <summary>
    /// Tracks a backward step, with the left question's code as the referer and the reached
    /// question's code as the target, plus the reached question's title.
    /// </summary>
    void SendGA_GoPrev(ExamQuestionItem before, ExamQuestionItem after)
    {
        if (ViewModel != null) GoogleAnalyticsUtil.TrackEvent(
            GoogleAnalyticsUtil.EventNames.GoPrev,
            GoogleAnalyticsUtil.AppendExamQuestionParams(
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.AppendRefererParams(
                        GoogleAnalyticsUtil.CreateParams(ScreenId), before.QuestionCd
                    ), after.QuestionCd
                ), ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, after.QuestionCd, after.QuestionTitle
            )
        );
    }

    /// <summary>
    /// Same parameters as SendGA_GoPrev, under the GoNext event.
    /// </summary>
    void SendGA_GoNext(ExamQuestionItem before, ExamQuestionItem after)
    {
        if (ViewModel != null) GoogleAnalyticsUtil.TrackEvent(
            GoogleAnalyticsUtil.EventNames.GoNext,
            GoogleAnalyticsUtil.AppendExamQuestionParams(
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.AppendRefererParams(
                        GoogleAnalyticsUtil.CreateParams(ScreenId), before.QuestionCd
                    ), after.QuestionCd
                ), ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, after.QuestionCd, after.QuestionTitle
            )
        );
    }

    /// <summary>
    /// Same parameters as the step events, under JumpQuestion, for moves made from the progress
    /// overlay.
    /// </summary>
    void SendGA_JumpQuestion(ExamQuestionItem before, ExamQuestionItem after)
    {
        if (ViewModel != null) GoogleAnalyticsUtil.TrackEvent(
            GoogleAnalyticsUtil.EventNames.JumpQuestion,
            GoogleAnalyticsUtil.AppendExamQuestionParams(
                GoogleAnalyticsUtil.AppendTargetParams(
                    GoogleAnalyticsUtil.AppendRefererParams(
                        GoogleAnalyticsUtil.CreateParams(ScreenId), before.QuestionCd
                    ), after.QuestionCd
                ), ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, after.QuestionCd, after.QuestionTitle
            )
        );
    }

    /// <summary>
    /// Sends one AnswerQuestion event per question, with the first-trial flag, the answer value,
    /// the pattern, the shuffle setting, correctness and the correct rate.
    /// </summary>
    void SendGA_AnswerQuestion()
    {
        if (ViewModel != null)
        {
            foreach (var question in ViewModel.Questions)
            {
                GoogleAnalyticsUtil.TrackEvent(
                    GoogleAnalyticsUtil.EventNames.AnswerQuestion,
                    GoogleAnalyticsUtil.AppendExamQuestionResultParams(
                        GoogleAnalyticsUtil.AppendFirstTrialParams(
                            GoogleAnalyticsUtil.CreateParams(ScreenId), ViewModel.IsFirstTrial
                        ), ViewModel.SubjectCd, ViewModel.ExamCd, ViewModel.ExamName, question.QuestionCd, question.QuestionTitle, question.UserAnswerValue, question.QuestionPattern, question.Shuffle.ToString(), question.IsCorrect, question.CorrectRate
                    )
                );
            }
        }
    }

    /// <summary>
    /// Tracks only the screen ID. It does not depend on the view model.
    /// </summary>
    void SendGA_Disconnect()
    {
        GoogleAnalyticsUtil.TrackEvent(
            GoogleAnalyticsUtil.EventNames.Disconnect,
            GoogleAnalyticsUtil.CreateParams(ScreenId)
        );
    }

    #endregion
}
