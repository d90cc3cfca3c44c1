/*
 * Runs a lesson page where each question is shown in a web view and the page moves between the
 * LessonState values Excercise, Explanation and Calcurating. When OnResume runs with IsInit true
 * and a view model set, it loads the current question URL, restarts the timer and subscribes the
 * submit and next handlers. Any other resume, and every sleep, only resumes or pauses the timer
 * and notifies the web content. A submit records the answer on the current question and shows the
 * explanation. Next then either saves interrupt data and loads the following question, or saves
 * the subunit results, clears the interrupt data and replaces this page with the result page.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Lesson;

public partial class LessonPage : BaseQuestionPage
{
    /// <summary>
    /// May hold null; the handlers below check ViewModel before touching the current question.
    /// </summary>
    public static readonly BindableProperty ViewModelProperty = ExBindableProperty.Create<LessonPage, LessonDataViewModel>(nameof(ViewModel));
    public LessonDataViewModel ViewModel
    {
        get => (LessonDataViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }

    /// <summary>
    /// Sent as the screen id with every analytics event and pooled log entry from this page.
    /// </summary>
    public override string ScreenId => "JK211";

    protected override ExWebView ContentWebView => LessonWebView;

    public LessonPage()
    {
        InitializeComponent();
    }

    protected override void OnResume()
    {
        base.OnResume();
        SendGA_DispPage();
        // When IsInit is false the page is coming back from sleep, so the timer is resumed rather
        // than reset and the question is not reloaded.
        if (IsInit)
        {
            if (ViewModel != null)
            {
                // Passes preventOtherInvoke false to TryInvoke for the question load.
                TryInvoke(async () => await LoadQuestionUrlAsync(ViewModel.CurrentQuestion.LessonUrl), new TryInvokeOption(preventOtherInvoke: false));
                ViewModel.Timer?.Reset();
                ViewModel.Timer?.Start();
                // The handlers are attached only in this branch, so the page ignores submit and
                // next events until a view model is set and this branch has run.
                SubmitAnswerRequested += LessonPage_SubmitAnswerRequested;
                NextRequested += LessonPage_NextRequested;
                ChangeState(LessonState.Excercise);
            }
        }
        else
        {
            TryInvoke(async () =>
            {
                ViewModel?.Timer?.Resume();
                await ExecJsAppResume();

            }, new TryInvokeOption(false, false, true, false, null, null, null, null));
        }
    }

    protected override void OnSleep()
    {
        base.OnSleep();
        // Pauses rather than stops, so the elapsed time carries on from the same value when
        // OnResume calls Resume.
        TryInvoke(async () =>
        {
            ViewModel?.Timer?.Pause();
            await ExecJsAppSleep();

        }, new TryInvokeOption(false, false, true, false, null, null, null, null));
    }

    private void CloseButton_Clicked(object sender, EventArgs e)
    {
        // コンテンツの状態がCalcurating、NotLoadならボタンを何もさせない
        if (CurrentState == LessonState.NotLoad || CurrentState == LessonState.Calcurating)
        {
            return;
        }

        // Moving to Calcurating while the dialog is open makes further close taps return at the
        // guard above, and makes the next handler return as well.
        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (await DisplayAlert("学習をやめますか？", "学習をやめると取り組み中のデータは保存されません。", "学習をやめる", "キャンセル"))
            {
                // ローカルストレージに取り組み途中のデータを破棄
                UserSettingManager.Instance.UserSetting.BreakSubunit = null;
                // Clearing BreakSubunit and saving means the unfinished subunit is not kept in
                // local storage after the user quits.
                await DataManagerLoader.SaveParallel(UserSettingManager.Instance);

                SendGA_CloseBtnTapped();

                // 経過時間計測を停止
                ViewModel?.Timer?.Stop();

                // 画面をPop
                await Navigation.PopModalAsync();
            }
            else
            {
                // Restores the earlier state only if nothing changed it while the dialog was open.
                if (CurrentState == LessonState.Calcurating)
                {
                    ChangeState(PrevState);
                }
            }

        }, new TryInvokeOption(true, false, false, false, null, async (exception) =>
        {
            // On an AppException whose NextOperation is not "retry", the page returns to its
            // previous state; on "retry" it stays in Calcurating.
            if (exception is AppException appException && appException.NextOperation != "retry")
            {
                ChangeState(PrevState);
            }
            return await Task.FromResult(true);
        }, null, null));
    }

    private void LessonPage_SubmitAnswerRequested(object? sender, QuestionSubmitAnswerEventArgs e)
    {
        // Ignoring submits during Explanation keeps a second submit from overwriting the answer
        // already recorded for this question.
        if (CurrentState == LessonState.Explanation)
        {
            return;
        }

        TryInvoke(() =>
        {
            if (ViewModel != null)
            {
                // Only a Result of 1 counts as correct; any other value is recorded as incorrect.
                ViewModel.CurrentQuestion.IsCorrect = e.Result == 1;
                ViewModel.CurrentQuestion.QuestionPattern = e.QuestionPattern;
                ViewModel.CurrentQuestion.Shuffle = e.Shuffle;
                ViewModel.CurrentQuestion.UserAnswer = e.UserAnswer;
                ViewModel.CurrentQuestion.CorrectAnswer = e.CorrectAnswer;
                ViewModel.Timer?.Stop();
            }

            ChangeState(LessonState.Explanation);

        }, new TryInvokeOption(false, false, false, false, null, async (exception) =>
        {
            if (exception is AppException appException && appException.NextOperation != "retry")
            {
                ChangeState(LessonState.Excercise);
            }
            return await Task.FromResult(true);
        }, null, null));
    }
    
    private void LessonPage_NextRequested(object? sender, QuestionNextEventArgs e)
    {
        // Next acts only after an answer has been submitted; switching straight to Calcurating
        // makes repeated taps return here while the async work runs.
        if (CurrentState != LessonState.Explanation)
        {
            return;
        }

        ChangeState(LessonState.Calcurating);
        TryInvoke(async () =>
        {
            if (ViewModel != null)
            {
                ViewModel.CurrentQuestion.IsAnxiety = e.AnxietyFlg == 1;
                ViewModel.UpdateQuestionTimeResult();

                // Both logs run before the flag adjustments below, so they see IsTimeUp and
                // IsAnxiety as they stand after UpdateQuestionTimeResult.
                SendGA_AnswerQuestion();
                PoolLog_NextBtnTapped();

                // Time-up is kept only for correct answers, and anxiety is dropped when time-up
                // remains. For example, correct, anxious and timed out ends with IsTimeUp true and
                // IsAnxiety false, while incorrect, anxious and timed out ends with IsTimeUp false
                // and IsAnxiety true.
                if (!ViewModel.CurrentQuestion.IsCorrect)
                {
                    ViewModel.CurrentQuestion.IsTimeUp = false;
                }

                if (ViewModel.CurrentQuestion.IsAnxiety && ViewModel.CurrentQuestion.IsTimeUp)
                {
                    ViewModel.CurrentQuestion.IsAnxiety = false;
                }

                if (ViewModel.HasNext)
                {
                    // IsAnswered is set before MoveToNext so that it lands on the question just
                    // finished. The break data is exported after the move, so the saved data
                    // reflects the advanced position.
                    ViewModel.CurrentQuestion.IsAnswered = true;
                    ViewModel.MoveToNext();

                    UserSettingManager.Instance.UserSetting.BreakSubunit = ViewModel.ExportBreakData();
                    await DataManagerLoader.SaveParallel(UserSettingManager.Instance);

                    // The timer is reset before the next URL loads and started after it, so each
                    // question's time starts from zero.
                    ViewModel.Timer?.Reset();
                    LoadQuestionUrlAsync(ViewModel.CurrentQuestion.LessonUrl);
                    ViewModel.Timer?.Start();
                    ChangeState(LessonState.Excercise);
                }
                else
                {
                    // This is the last question. Results are handed to SubunitResultManager and
                    // saved, and its Response.NextUnit is then passed to the result page.
                    await AppStateModel.Instance.UpdateAppConfigAsync(false);
                    List<SubunitQuestionRequestMaster> result = ViewModel.ExportQuestionResult();
                    SubunitResultManager.Instance.SetRequestParameter(ViewModel.SubjectCd, ViewModel.CourseCd, ViewModel.UnitCd, ViewModel.SubunitCd, result);
                    await DataManagerLoader.SaveParallel(SubunitResultManager.Instance);

                    // ローカルストレージに取り組み途中のデータを破棄
                    UserSettingManager.Instance.UserSetting.BreakSubunit = null;
                    await DataManagerLoader.SaveParallel(UserSettingManager.Instance);

                    // スタディキャストに接続中なら学習時間をスタディキャストに送信
                    if (StudyCastModel.Instance.IsConnecting && !string.IsNullOrEmpty(ViewModel.StudyCastSubject))
                    {
                        // Total study time is the sum of TrialTime over all questions; for
                        // example, 30, 45 and 20 give 95.
                        int totalTime = 0;
                        foreach (LessonQuestionItem question in ViewModel.Questions)
                        {
                            totalTime += question.TrialTime;
                        }

                        StudyCastModel.TimeAddResult res = await StudyCastModel.Instance.TimeAddAsync(ViewModel.StudyCastSubject, totalTime);
                        // The returned message is shown as a toast whatever the status; only a
                        // Disconnected status also logs the disconnect.
                        ViewModel.ToastText = res.Message;
                        if (res.Status == StudyCastModel.TimeAddResultStatus.Disconnected)
                        {
                            PoolLog_Disconnect();
                            SendGA_Disconnect();
                        }
                    }
                    
                    // ReplaceAsync swaps this page out of the navigation stack instead of pushing
                    // the result page on top of it.
                    await Navigation.ReplaceAsync(new LessonResultPage(ViewModel, !ViewModel.OnlyNotClear, SubunitResultManager.Instance.Response.NextUnit));
                }
            }
            else
            {
                // A null view model leaves nothing to advance, so the page goes back to Excercise.
                ChangeState(LessonState.Excercise);
            }
        }, new TryInvokeOption(true, true, false, false, null, async (exception) =>
            {
                // On a non-retry AppException the page returns to Explanation, so the user can tap
                // Next again.
                if (exception is AppException appException && appException.NextOperation != "retry")
                {
                    ChangeState(LessonState.Explanation);
                }
                return await Task.FromResult(true);
            }, null, null));
    }

    private void PoolLog_NextBtnTapped()
    {
        // Boolean flags are sent as "1" or "0". The first-trial argument to Pool is the negation
        // of IsAlreadyAnswered.
        Dictionary<string, string> param = new()
        {
            { "question_cd", ViewModel.CurrentQuestion.QuestionCd },
            { "value", ViewModel.CurrentQuestion.UserAnswerValue },
        };
        param.Add("clear", ViewModel.CurrentQuestion.IsClear ? "1" : "0");
        param.Add("anxiety", ViewModel.CurrentQuestion.IsAnxiety ? "1" : "0");
        param.Add("time_up", ViewModel.CurrentQuestion.IsTimeUp ? "1" : "0");
        param.Add("answer_time", string.Format($"{ViewModel.CurrentQuestion.AnswerTime}"));
        param.Add("question_pattern", ViewModel.CurrentQuestion.QuestionPattern);
        param.Add("shuffle", string.Format($"{ViewModel.CurrentQuestion.Shuffle}"));
        LogModel.Instance.Pool(ScreenId, "BTDW", "next", ViewModel.SubjectCd,
            !ViewModel.CurrentQuestion.IsAlreadyAnswered, ViewModel.CurrentQuestion.IsCorrect ? "1" : "0", null, null,
            ViewModel.CurrentQuestion.TrialTime, null, param);
    }

    private void PoolLog_Disconnect()
    {
        LogModel.Instance.Pool(ScreenId, "BTDW", "disconnect");
    }

    private void SendGA_DispPage()
    {
        // Uses ViewModel?. because this runs at the start of every resume, even before a view
        // model has been set.
        GoogleAnalyticsUtil.TrackEvent("display_page", GoogleAnalyticsUtil.AppendSubunitInfoParams(GoogleAnalyticsUtil.CreateParams(ScreenId, 1), ViewModel?.SubjectCd,
            ViewModel?.CourseCd, ViewModel?.UnitCd, ViewModel?.UnitName, ViewModel?.SubunitCd, ViewModel?.SubunitName));
    }

    private void SendGA_AnswerQuestion()
    {
        // Builds the parameters from the inside out: base params with 1 for correct or 0 for
        // incorrect, then the first-trial flag, then the subunit info, then the per-question
        // result fields.
        GoogleAnalyticsUtil.TrackEvent("answer_question", GoogleAnalyticsUtil.AppendQuestionResultParams(GoogleAnalyticsUtil.AppendSubunitInfoParams(GoogleAnalyticsUtil.AppendFirstTrialParams(
            GoogleAnalyticsUtil.CreateParams(ScreenId, ViewModel.CurrentQuestion.IsCorrect ? 1 : 0),
            !ViewModel.CurrentQuestion.IsAlreadyAnswered), ViewModel.SubjectCd, ViewModel.CourseCd,
            ViewModel.UnitCd, ViewModel.UnitName, ViewModel.SubunitCd, ViewModel.SubunitName), ViewModel.CurrentQuestion.QuestionCd,
            ViewModel.CurrentQuestion.UserAnswerValue, ViewModel.CurrentQuestion.IsClear, ViewModel.CurrentQuestion.IsAnxiety, ViewModel.CurrentQuestion.IsTimeUp,
            ViewModel.CurrentQuestion.AnswerTime, ViewModel.CurrentQuestion.TrialTime, ViewModel.CurrentQuestion.QuestionPattern, ViewModel.CurrentQuestion.Shuffle));
    }

    private void SendGA_CloseBtnTapped()
    {
        // Sent only after the user confirms quitting in the close dialog.
        GoogleAnalyticsUtil.TrackEvent("break_subunit", GoogleAnalyticsUtil.AppendSubunitInfoParams(GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
            ViewModel.SubjectCd, ViewModel.CourseCd, ViewModel.UnitCd, ViewModel.UnitName, ViewModel.SubunitCd, ViewModel.SubunitName));
    }

    private void SendGA_Disconnect()
    {
        // Called when StudyCast reports Disconnected while the study time is being sent.
        GoogleAnalyticsUtil.TrackEvent("disconnect", GoogleAnalyticsUtil.CreateParams(ScreenId, 1));
    }
}
