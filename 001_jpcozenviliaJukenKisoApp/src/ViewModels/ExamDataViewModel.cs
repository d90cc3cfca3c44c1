/*
 * Holds the state of one timed exam for the view, built either for taking the exam (CreateForExam)
 * or for showing a stored result (CreateForResult). Both factories sort the source questions by
 * QuestionOrder, wrap each in an ExamQuestionItem carrying its list index and CDN URL, and select
 * the first question through MoveTo. While the exam runs, the study timer created in the
 * constructor calls back into OnTimerReset and OnTimerTick, and ApplyUserAnswer records API
 * answers on the current question. CalculateResults must run before SaveExamResultAsync, because
 * for an exam instance TrialTime stays 0 until then. The evaluation methods grade CorrectRate
 * against per-course criteria and TrialTime against TimeLimit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Base;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Utils;
using Microsoft.Maui.Controls;
using static jp.co.zenvilia.JukenKisoApp.Utils.TimerUtil;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels {
  /// <summary>
  /// Acts as the timer's delegate: the timer built in the constructor is given this instance and
  /// reports resets and ticks through OnTimerReset and OnTimerTick.
  /// </summary>
  public class ExamDataViewModel : BaseViewModel, IStudyTimerDelegate {
    public static readonly BindableProperty TitleProperty = ExBindableProperty.Create<ExamDataViewModel, string>(
      propertyName: "Title",
      defaultValue: string.Empty,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty DisplayTrialDateProperty = ExBindableProperty.Create<ExamDataViewModel, string>(
      propertyName: "DisplayTrialDate",
      defaultValue: "",
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty DisplayTimeProperty = ExBindableProperty.Create<ExamDataViewModel, string>(
      propertyName: "DisplayTime",
      defaultValue: "00:00",
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty IsTimeUpProperty = ExBindableProperty.Create<ExamDataViewModel, bool>(
      propertyName: "IsTimeUp",
      defaultValue: false,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty QuestionCountProperty = ExBindableProperty.Create<ExamDataViewModel, int>(
      propertyName: "QuestionCount",
      defaultValue: 0,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty CorrectCountProperty = ExBindableProperty.Create<ExamDataViewModel, int>(
      propertyName: "CorrectCount",
      defaultValue: 0,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty QuestionsProperty = ExBindableProperty.Create<ExamDataViewModel, List<ExamQuestionItem>>(
      propertyName: "Questions",
      defaultValue: null!,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty CurrentQuestionProperty = ExBindableProperty.Create<ExamDataViewModel, ExamQuestionItem>(
      propertyName: "CurrentQuestion",
      defaultValue: null!,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty HasPrevProperty = ExBindableProperty.Create<ExamDataViewModel, bool>(
      propertyName: "HasPrev",
      defaultValue: false,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty HasNextProperty = ExBindableProperty.Create<ExamDataViewModel, bool>(
      propertyName: "HasNext",
      defaultValue: false,
      defaultBindingMode: BindingMode.OneWay
    );

    /// <summary>
    /// Starts as true, so the view assumes an incorrect answer exists until SetHasIncorrectAnswer
    /// has checked the questions.
    /// </summary>
    public static readonly BindableProperty HasIncorrectAnswerProperty = ExBindableProperty.Create<ExamDataViewModel, bool>(
      propertyName: "HasIncorrectAnswer",
      defaultValue: true,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty EvaluationCriteriaImgProperty = ExBindableProperty.Create<ExamDataViewModel, ImageSource?>(
      propertyName: "EvaluationCriteriaImg",
      defaultValue: null,
      defaultBindingMode: BindingMode.OneWay
    );

    public string SubjectCd { get; set; } = null!;
    public string SubjectName { get; set; } = null!;
    public string StudyCastSubject { get; set; } = null!;
    public string ExamCd { get; set; } = null!;
    public string ExamName { get; set; } = null!;
    /// <summary>
    /// Both values are seconds: TimeLimit is fed to TimeSpan.FromSeconds, and TrialTime comes from
    /// WorkingTime or from TimerUtil.ToTotalSeconds.
    /// </summary>
    public int TimeLimit { get; set; } = 0;
    public int TrialTime { get; set; } = 0;
    public string? ToastText { get; set; } = null;
    public string? LastDoneDate { get; set; } = null;

    public string Title {
      get => (string)GetValue(TitleProperty);
      set => SetValue(TitleProperty, value);
    }

    public string DisplayTrialDate {
      get => (string)GetValue(DisplayTrialDateProperty);
      set => SetValue(DisplayTrialDateProperty, value);
    }

    public string DisplayTime {
      get => (string)GetValue(DisplayTimeProperty);
      set => SetValue(DisplayTimeProperty, value);
    }

    public bool IsTimeUp {
      get => (bool)GetValue(IsTimeUpProperty);
      set => SetValue(IsTimeUpProperty, value);
    }

    public int QuestionCount {
      get => (int)GetValue(QuestionCountProperty);
      set => SetValue(QuestionCountProperty, value);
    }

    public int CorrectCount {
      get => (int)GetValue(CorrectCountProperty);
      set => SetValue(CorrectCountProperty, value);
    }

    public List<ExamQuestionItem> Questions {
      get => (List<ExamQuestionItem>)GetValue(QuestionsProperty);
      set => SetValue(QuestionsProperty, value);
    }

    public ExamQuestionItem CurrentQuestion {
      get => (ExamQuestionItem)GetValue(CurrentQuestionProperty);
      set => SetValue(CurrentQuestionProperty, value);
    }

    public bool HasPrev {
      get => (bool)GetValue(HasPrevProperty);
      set => SetValue(HasPrevProperty, value);
    }

    public bool HasNext {
      get => (bool)GetValue(HasNextProperty);
      set => SetValue(HasNextProperty, value);
    }

    public bool HasIncorrectAnswer {
      get => (bool)GetValue(HasIncorrectAnswerProperty);
      set => SetValue(HasIncorrectAnswerProperty, value);
    }

    public ImageSource? EvaluationCriteriaImg {
      get => (ImageSource)GetValue(EvaluationCriteriaImgProperty);
      set => SetValue(EvaluationCriteriaImgProperty, value);
    }

    /// <summary>
    /// Splits TrialTime into minutes and seconds; if SecondsPerMinute is 60, a TrialTime of 125
    /// gives 2 minutes and 5 seconds.
    /// </summary>
    public int TrialSeconds => TrialTime % TimerUtil.SecondsPerMinute;
    public int TrialMinutes => (TrialTime - TrialTime % TimerUtil.SecondsPerMinute) / TimerUtil.SecondsPerMinute;
    /// <summary>
    /// Both require CurrentQuestion to be set, and they return null at either end of the list
    /// because GetQuestionAt range-checks the index.
    /// </summary>
    public ExamQuestionItem? PrevQuestion => GetQuestionAt(CurrentQuestion.Index - 1);
    public ExamQuestionItem? NextQuestion => GetQuestionAt(CurrentQuestion.Index + 1);
    /// <summary>
    /// Integer percentage truncated toward zero, e.g. 7 correct of 9 gives 77.
    /// </summary>
    public int CorrectRate => (int)((double)CorrectCount * 100 / QuestionCount);

    /// <summary>
    /// Builds image resource names from the grades and relies on the implicit string to ImageSource
    /// conversion; for example, a total grade of S gives illust_exam_total_evaluation_s, and the
    /// star icons end in 0 to 3.
    /// </summary>
    public ImageSource? TotalEvaluation => $"illust_exam_total_evaluation_{GetTotalEvaluation()?.ToLower()}";
    public ImageSource CorrectRateEvaluation => $"icon_exam_star_{GetCorrectRateEvaluation()}";
    public ImageSource TimeEvaluation => $"icon_exam_star_{GetTimeEvaluation()}";
    public string EvaluationMessage => GetEvaluationMessage();

    /// <summary>
    /// True when LastDoneDate is null or empty, meaning the exam has no recorded attempt.
    /// </summary>
    public bool IsFirstTrial => string.IsNullOrEmpty(LastDoneDate);

    /** 学習タイマー */
    public StudyTimerImpl Timer { get; private set; }


    // インスタンス生成(試験受付用)
    public static ExamDataViewModel CreateForExam(ExamInfoDetailData examInfo, DateTime trialDate) {
      // Sorts examInfo.Questions in place, so the caller's list is reordered too; each item starts
      // unanswered and incorrect, with UserAnswer seeded as "0", the value ApplyUserAnswer treats
      // as not answered.
      var questions = new List<ExamQuestionItem>();
      if (examInfo.Questions?.Count > 0) {
        examInfo.Questions.Sort((a, b) => a.QuestionOrder - b.QuestionOrder);
        for (var index = 0; index < examInfo.Questions.Count; index++) {
          var question = examInfo.Questions[index];
          questions.Add(new ExamQuestionItem() {
            QuestionCd = question.QuestionCd!,
            QuestionTitle = question.QuestionTitle!,
            Title = question.QuestionTitle!,
            Index = index,
            QuestionNo = $"{index + 1}",
            Url = StringUtil.CombineUrl(AppConfigManager.Instance.TargetVersion.CdnUrl!, question.FilePath!),
            IsAlreadyAnswered = !string.IsNullOrEmpty(question.LastDoneDate),
            IsCorrect = false,
            UserAnswer = new List<string>() { "0" },
            CorrectRate = question.CorrectRate,
            DisplayCorrectRate = question.CorrectRate.ToString("F1"),
          });
        }
      }

      var viewModel = new ExamDataViewModel() {
        SubjectCd = examInfo.SubjectCd,
        SubjectName = examInfo.SubjectName,
        StudyCastSubject = examInfo.StudyCastSubject,
        ExamCd = examInfo.ExamCd,
        ExamName = examInfo.ExamName,
        Title = examInfo.ExamName,
        DisplayTrialDate = DateTimeUtil.ToString(trialDate, "M月d日"),
        TimeLimit = examInfo.TimeLimit,
      };
      // Taken from the same source list as questions, so it matches Questions.Count; CanMoveTo and
      // the loops index Questions within this bound.
      viewModel.QuestionCount = examInfo.Questions?.Count ?? 0;
      // The display starts at the full time limit, e.g. 1800 seconds is formatted from a 30-minute
      // TimeSpan.
      viewModel.DisplayTime = TimerUtil.ToDisplayTime(TimeSpan.FromSeconds(examInfo.TimeLimit));
      viewModel.Questions = questions;
      // Null when there are no questions; MoveTo(0) then does nothing, because CanMoveTo fails
      // when QuestionCount is 0.
      viewModel.CurrentQuestion = questions.Count > 0 ? questions[0] : null!;
      viewModel.IsTimeUp = false;
      viewModel.LastDoneDate = examInfo.LastDoneDate;
      viewModel.Timer.CurrentTimeLimit = TimeSpan.FromSeconds(examInfo.TimeLimit);
      // Marks the first question as showing and sets HasPrev false and HasNext true whenever there
      // is more than one question.
      viewModel.MoveTo(0);
      return viewModel;
    }

    // インスタンス生成(試験結果用)
    public static ExamDataViewModel CreateForResult(ExamInfoDetailData examInfo) {
      // Restores the last attempt: a question counts as correct only if it has a LastDoneDate and
      // Result 1, and its stored answer is split on commas, so "2,4" becomes ["2","4"]; unanswered
      // questions get "0".
      var questions = new List<ExamQuestionItem>();
      if (examInfo.Questions?.Count > 0) {
        examInfo.Questions.Sort((a, b) => a.QuestionOrder - b.QuestionOrder);
        for (var index = 0; index < examInfo.Questions.Count; index++) {
          var question = examInfo.Questions[index];
          questions.Add(new ExamQuestionItem() {
            QuestionCd = question.QuestionCd!,
            QuestionTitle = question.QuestionTitle!,
            Title = question.QuestionTitle!,
            Index = index,
            QuestionNo = $"{index + 1}",
            Url = StringUtil.CombineUrl(AppConfigManager.Instance.TargetVersion.CdnUrl!, question.FilePath!),
            IsAlreadyAnswered = !string.IsNullOrEmpty(question.LastDoneDate),
            IsCorrect = !string.IsNullOrEmpty(question.LastDoneDate) && question.Result == 1,
            UserAnswer = !string.IsNullOrEmpty(question.LastDoneDate) && !string.IsNullOrEmpty(question.UserAnswer) ? question.UserAnswer?.Split(",")?.ToList() : new List<string>() { "0" },
            CorrectRate = question.CorrectRate,
            DisplayCorrectRate = question.CorrectRate.ToString("F1"),
          });
        }
      }

      // The shown date is the last attempt's date, parsed as yyyy-MM-dd, rather than the date
      // passed into CreateForExam.
      var lastDate = DateTimeUtil.ParseExact(examInfo.LastDoneDate!, "yyyy-MM-dd", default(DateTime));
      var viewModel = new ExamDataViewModel() {
        SubjectCd = examInfo.SubjectCd,
        SubjectName = examInfo.SubjectName,
        StudyCastSubject = examInfo.StudyCastSubject,
        ExamCd = examInfo.ExamCd,
        ExamName = examInfo.ExamName,
        Title = examInfo.ExamName,
        DisplayTrialDate = DateTimeUtil.ToString(lastDate, "M月d日"),
        TimeLimit = examInfo.TimeLimit,
      };
      viewModel.QuestionCount = examInfo.Questions?.Count ?? 0;
      viewModel.DisplayTime = TimerUtil.ToDisplayTime(TimeSpan.FromSeconds(examInfo.TimeLimit));
      viewModel.Questions = questions;
      viewModel.CurrentQuestion = questions.Count > 0 ? questions[0] : null!;
      // CorrectCount is the number of restored questions marked correct.
      viewModel.CorrectCount = questions?.FindAll((q) => q.IsCorrect)?.Count ?? 0;
      viewModel.TrialTime = examInfo.WorkingTime ?? 0;
      // Time-up means strictly over the limit: with a limit of 1200, a working time of 1200 is in
      // time and 1201 is time-up.
      viewModel.IsTimeUp = examInfo.TimeLimit < (examInfo.WorkingTime ?? 0);

      viewModel.LastDoneDate = examInfo.LastDoneDate;
      // Must run after Questions and QuestionCount are set, because it loops over QuestionCount
      // entries of Questions.
      viewModel.SetHasIncorrectAnswer();
      viewModel.MoveTo(0);
      return viewModel;
    }

    // コンストラクタ
    public ExamDataViewModel() {
      // Creates the timer with this instance as its delegate, then loads the course's
      // evaluation-criteria image from its URL, cached for one hour; with no URL the image stays
      // null.
      Timer = TimerUtil.CreateStudyTimer(this);

      // 試験の評価基準
      var univCourseCd = UserInfoManager.Instance.UnivCourseCd;
      var examEvaluationCriteria = EvaluationCriteriaManager.Instance.GetExamEvaluationCriteria(univCourseCd);

      if (!string.IsNullOrEmpty(examEvaluationCriteria?.ImageUrl)) {
        EvaluationCriteriaImg = new UriImageSource {
          Uri = new Uri(examEvaluationCriteria.ImageUrl),
          CacheValidity = TimeSpan.FromHours(1),
        };
      }
    }

    /// <summary>
    /// 問題移動
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool CanMoveTo(int index)
      => QuestionCount > 0 && 0 <= index && index < QuestionCount && Questions[index] != null;

    /// <summary>
    /// 問題取得
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ExamQuestionItem? GetQuestionAt(int index)
      => !CanMoveTo(index) ? null : Questions[index];

    /// <summary>
    /// 前の問題へ移動
    /// </summary>
    public void MoveToPrev() {
      // HasPrev and HasNext are kept up to date only by MoveTo, so these moves stop at the list
      // ends.
      if (HasPrev) {
        MoveTo(CurrentQuestion.Index - 1);
      }
    }

    /// <summary>
    /// 次の問題へ移動
    /// </summary>
    public void MoveToNext() {
      if (HasNext) {
        MoveTo(CurrentQuestion.Index + 1);
      }
    }

    /// <summary>
    /// 現在の問題移動
    /// </summary>
    /// <param name="index"></param>
    public void MoveTo(int index) {
      // An out-of-range index is ignored, and the old question is hidden only when it differs from
      // the target, so moving to the current index leaves it showing.
      if (CanMoveTo(index)) {
        if (CurrentQuestion != null && CurrentQuestion != Questions[index]) {
          CurrentQuestion.IsShowing = false;
        }
        CurrentQuestion = Questions[index];
        CurrentQuestion.IsShowing = true;
        HasPrev = index > 0;
        HasNext = index < QuestionCount - 1;
      }
    }

    /// <summary>
    /// 学習タイマーがリセットされたとき
    /// </summary>
    /// <param name="currentTime"></param>
    /// <param name="displayTime"></param>
    public void OnTimerReset(TimeSpan currentTime, string displayTime) {
      // Runs the update through the Dispatcher so the bound DisplayTime changes on the
      // dispatcher's thread.
      Dispatcher.Dispatch(() => {
        DisplayTime = displayTime;
      });
    }

    /// <summary>
    /// 学習タイマーの時間が進んだとき
    /// </summary>
    /// <param name="currentTime"></param>
    /// <param name="displayTime"></param>
    /// <param name="needsUpdateTimeUp"></param>
    public void OnTimerTick(TimeSpan currentTime, string displayTime, bool needsUpdateTimeUp) {
      Dispatcher.Dispatch(() => {
        try {
          // The check runs inside the dispatched action, so a tick queued just before a stop or
          // pause is dropped; IsTimeUp is only ever set to true here and is never cleared.
          if (!Timer.IsTimerRunning || Timer.IsTimerPaused) {
            return;
          }

          DisplayTime = displayTime;
          if (needsUpdateTimeUp) {
            IsTimeUp = true;
          }
        }
        catch (Exception e) {
          // Errors are logged instead of rethrown because this runs as a dispatched action with no
          // caller to catch them.
          AppCenterUtil.TrackError(e);
        }
      });
    }

    // ユーザー解答情報
    public void ApplyUserAnswer(AppAnswerGetResponse response) {
      // Applies the response to the current question only; a null response or a null Result leaves
      // everything unchanged. The question counts as answered unless UserAnswerValue is "0", and
      // HasIncorrectAnswer is recomputed afterward.
      if (CurrentQuestion != null) {
        if (response?.Result != null) {
          CurrentQuestion.QuestionPattern = response.Result.QuestionPattern;
          CurrentQuestion.Shuffle = response.Result.Shuffle;
          CurrentQuestion.UserAnswer = response.Result.UserAnswer;
          CurrentQuestion.CorrectAnswer = response.Result.CorrectAnswer;
          CurrentQuestion.IsCorrect = response.Result.Result == 1;
          CurrentQuestion.IsAnswered = !string.Equals(CurrentQuestion.UserAnswerValue, "0");
          SetHasIncorrectAnswer();
        }
      }
    }

    /// <summary>
    /// 結果計算
    /// </summary>
    public void CalculateResults() {
      // Fixes the final score and the elapsed time from the timer; SaveExamResultAsync sends these
      // values, so call this first.
      CorrectCount = Questions?.FindAll((q) => q.IsCorrect)?.Count ?? 0;
      TrialTime = TimerUtil.ToTotalSeconds(Timer.TrialTime);
    }

    /// <summary>
    /// 結果保存
    /// </summary>
    /// <returns></returns>
    public async Task<bool> SaveExamResultAsync() {
      // Sends one entry per question in list order, with Result 1 for correct and 0 otherwise.
      var questions = new List<ExamQuestion>();
      for (var index = 0; index < QuestionCount; index++) {
        questions.Add(new ExamQuestion() {
          QuestionCd = Questions[index].QuestionCd,
          Result = Questions[index].IsCorrect ? 1 : 0,
          UserAnswer = Questions[index].UserAnswerValue,
        });
      }

      var request = new SetExamResultApiRequest() {
        MemberId = KzemiApiClient.Api.KzemiApi.Aws.EncryptedMemberId,
        SubjectCd = SubjectCd,
        ExamCd = ExamCd,
        WorkingTime = TrialTime,
        Questions = questions,
      };
      var response = await KzemiApiClient.Api.KzemiApi.Aws.SetExamResultAsync(request);
      // Returns true only when ResultCd is "1"; exceptions from the API call are not caught here.
      return string.Equals(response.ResultCd, "1");
    }

    // 不正解の問題があるかどうか
    public void SetHasIncorrectAnswer() {
      // Stops at the first incorrect question; with zero questions the result is false.
      var hasIncorrectAnswer = false;
      for (var index = 0; index < QuestionCount; index++) {
        if (!Questions[index].IsCorrect) {
          hasIncorrectAnswer = true;
          break;
        }
      }
      HasIncorrectAnswer = hasIncorrectAnswer;
    }

    // 全体評価
    public string GetTotalEvaluation() {
      // Maps correct-rate stars 3, 2, 1 and 0 to S, A, B and C, one letter lower when IsTimeUp;
      // for example, 2 stars with time up gives B.
      switch (GetCorrectRateEvaluation()) {
        case 3: return IsTimeUp ? "A" : "S";
        case 2: return IsTimeUp ? "B" : "A";
        case 1: return IsTimeUp ? "C" : "B";
        default: return IsTimeUp ? "D" : "C";
      }
    }

    // 得点率評価
    public int GetCorrectRateEvaluation() {
      // Thresholds are checked from high to low with inclusive bounds; with thresholds of 80, 60
      // and 40, a rate of 65 gives 2, and a rate of 30 gives 0.
      var univCourseCd = UserInfoManager.Instance.UnivCourseCd;
      var examEvaluationCriteria = EvaluationCriteriaManager.Instance.GetExamEvaluationCriteria(univCourseCd);
      if (examEvaluationCriteria.CorrectRateHigh <= CorrectRate) {
        return 3;
      }
      else if (examEvaluationCriteria.CorrectRateMiddle <= CorrectRate) {
        return 2;
      }
      else if (examEvaluationCriteria.CorrectRateLow <= CorrectRate) {
        return 1;
      }
      else {
        return 0;
      }
    }

    // タイム評価
    public int GetTimeEvaluation() {
      // Overruns are in seconds (600 is 10 minutes, 300 is 5): with a limit of 1800 and a trial
      // time of 2150 the overrun is 350, so this returns 1.
      if (TimeLimit + 600 < TrialTime) {
        return 0; // 10分以上オーバー
      }
      else if (TimeLimit + 300 < TrialTime) {
        return 1; // ５分以上10分未満オーバー
      }
      else if (TimeLimit < TrialTime) {
        return 2; // ５分未満オーバー
      }
      else {
        return 3; // 時間内
      }
    }

    // 評価メッセージ
    public string GetEvaluationMessage() {
      // The highlighted-question message takes priority over the full-score message.
      if (Questions.Count(q => q.IsHighLight) > 0) {
        return "テストおつかれさま。マーカーが引かれている問題は得点しておきたい問題だよ。必ず解き直そう！";
      }

      if (CorrectCount == QuestionCount) {
        return "全問正解おめでとう！この調子で学習を進めよう！";
      }
      else {
        return "間違えた問題を解き直して、さらに高得点を目指そう！";
      }
    }

    #region Dispose

    /// <summary>
    /// The timer is released only on an explicit dispose and only once, guarded by IsDisposed; the
    /// base dispose always runs.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (!IsDisposed) {
        if (disposing) {
          Timer?.Dispose();
          Timer = null!;
        }
      }
      base.Dispose(disposing);
    }

    #endregion Dispose

  }
}
