using System;
using System.Collections.Generic;
using System.Linq;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Base;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using Microsoft.Maui.Controls;
using static jp.co.zenvilia.JukenKisoApp.Utils.TimerUtil;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels {
  public class LessonDataViewModel : BaseViewModel, IStudyTimerDelegate {
    public static readonly BindableProperty TitleProperty = ExBindableProperty.Create<LessonDataViewModel, string>(
      propertyName: "Title",
      defaultValue: string.Empty,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty QuestionCountProperty = ExBindableProperty.Create<LessonDataViewModel, int>(
      propertyName: "QuestionCount",
      defaultValue: 0,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty QuestionsProperty = ExBindableProperty.Create<LessonDataViewModel, List<LessonQuestionItem>>(
      propertyName: "Questions",
      defaultValue: null!,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty CurrentQuestionProperty = ExBindableProperty.Create<LessonDataViewModel, LessonQuestionItem>(
      propertyName: "CurrentQuestion",
      defaultValue: null!,
      defaultBindingMode: BindingMode.OneWay
    );

    public static readonly BindableProperty HasNextProperty = ExBindableProperty.Create<LessonDataViewModel, bool>(
      propertyName: "HasNext",
      defaultValue: false,
      defaultBindingMode: BindingMode.OneWay
    );

    public string SubjectCd { get; set; } = null!;
    public string SubjectName { get; set; } = null!;
    public string CourseCd { get; set; } = null!;
    public string CourseName { get; set; } = null!;
    public string UnitCd { get; set; } = null!;
    public string UnitName { get; set; } = null!;
    public string SubunitCd { get; set; } = null!;
    public string SubunitName { get; set; } = null!;
    public string StudyCastSubject { get; set; } = null!;
    public string ExamCd { get; set; } = null!;
    public string ExamName { get; set; } = null!;
    public string? ToastText { get; set; } = null;

    /// <summary>
    /// True when only the questions not yet cleared are practised (ニガテ / review).
    /// </summary>
    public bool OnlyNotClear { get; set; }

    public string Title {
      get => (string)GetValue(TitleProperty);
      set => SetValue(TitleProperty, value);
    }

    public int QuestionCount {
      get => (int)GetValue(QuestionCountProperty);
      set => SetValue(QuestionCountProperty, value);
    }

    public List<LessonQuestionItem> Questions {
      get => (List<LessonQuestionItem>)GetValue(QuestionsProperty);
      set => SetValue(QuestionsProperty, value);
    }

    public LessonQuestionItem CurrentQuestion {
      get => (LessonQuestionItem)GetValue(CurrentQuestionProperty);
      set => SetValue(CurrentQuestionProperty, value);
    }

    public bool HasNext {
      get => (bool)GetValue(HasNextProperty);
      set => SetValue(HasNextProperty, value);
    }

    /// <summary>
    /// The totals are counted from the questions each time, so they follow any later change to
    /// the question flags.
    /// </summary>
    public int TotalCorrectCount => Questions?.Count(q => q.IsCorrect) ?? 0;
    public int TotalClearCount => Questions?.Count(q => q.IsClear) ?? 0;
    public int TotalAnxietyCount => Questions?.Count(q => q.IsAnxiety) ?? 0;
    public int TotalTimeupCount => Questions?.Count(q => q.IsTimeUp) ?? 0;

    /// <summary>
    /// A subunit counts as already answered when any of its questions was done before, so a
    /// first trial is one where none was.
    /// </summary>
    public bool IsAlreadyAnswered => Questions?.Any(q => q.IsAlreadyAnswered) ?? false;

    /** 学習タイマー */
    public StudyTimerImpl Timer { get; private set; }


    // インスタンス生成(演習用)
    public static LessonDataViewModel CreateForLesson(GetSubunitInfoApiResponseSubunitInfo subunitInfo, bool onlyNotClear, BreakSubunitData? breakSubunit = null) {
      // A copy is sorted so the server list keeps its own order; with onlyNotClear the cleared
      // questions are left out.
      var sources = (subunitInfo.Questions ?? new List<SubunitQuestion>())
        .Where(question => !onlyNotClear || question.ClearFlg != 1)
        .OrderBy(question => question.QuestionOrder)
        .ToList();
      var questions = sources.Select(question => new LessonQuestionItem() {
        QuestionCd = question.QuestionCd,
        Url = StringUtil.CombineUrl(AppConfigManager.Instance.TargetVersion.CdnUrl!, question.FilePath),
        TimeLimit = question.TimeLimit,
        IsAlreadyAnswered = !string.IsNullOrEmpty(question.LastDoneDate),
        HasClearExp = question.ClearExpFlg == 1,
      }).ToList();

      var viewModel = new LessonDataViewModel() {
        SubjectCd = subunitInfo.SubjectCd!,
        SubjectName = subunitInfo.SubjectName!,
        CourseCd = subunitInfo.CourseCd!,
        CourseName = subunitInfo.CourseName!,
        UnitCd = subunitInfo.UnitCd!,
        UnitName = subunitInfo.UnitName!,
        SubunitCd = subunitInfo.SubunitCd!,
        SubunitName = subunitInfo.SubunitName!,
        StudyCastSubject = subunitInfo.StudyCastSubject,
        Title = subunitInfo.SubunitName!,
        OnlyNotClear = onlyNotClear,
      };
      viewModel.SetQuestions(questions);

      // Resuming puts back each saved answer and continues at the saved question; a saved
      // question no longer in the list is skipped.
      if (breakSubunit != null) {
        foreach (var saved in breakSubunit.Questions ?? new List<BreakSubunitQuestion>()) {
          var question = questions.Find(q => q.QuestionCd == saved.QuestionCd);
          if (question != null) {
            question.IsAnxiety = saved.IsAnxiety;
            question.IsTimeUp = saved.IsTimeUp;
            question.IsCorrect = saved.IsCorrect;
            question.IsAnswered = saved.IsAnswered;
            question.AnswerTime = saved.AnswerTime;
            question.TrialTime = saved.TrialTime;
          }
        }
        viewModel.MoveTo(Math.Max(questions.FindIndex(q => q.QuestionCd == breakSubunit.CurrentQuestionCd), 0));
      }
      return viewModel;
    }

    // インスタンス生成(テスト復習用)
    public static LessonDataViewModel CreateForExamReview(ExamDataViewModel exam) {
      // The review repeats only the questions answered wrongly in the test.
      var questions = exam.Questions.Where(question => !question.IsCorrect).Select(question => new LessonQuestionItem() {
        QuestionCd = question.QuestionCd,
        QuestionTitle = question.QuestionTitle,
        Title = question.Title,
        Url = question.Url,
        CorrectRate = question.CorrectRate,
        DisplayCorrectRate = question.DisplayCorrectRate,
        IsAlreadyAnswered = question.IsAlreadyAnswered,
      }).ToList();

      var viewModel = new LessonDataViewModel() {
        SubjectCd = exam.SubjectCd,
        SubjectName = exam.SubjectName,
        StudyCastSubject = exam.StudyCastSubject,
        ExamCd = exam.ExamCd,
        ExamName = exam.ExamName,
        Title = exam.ExamName,
      };
      viewModel.SetQuestions(questions);
      return viewModel;
    }

    // インスタンス生成(デバッグ用)
    public static LessonDataViewModel CreateForDebug(List<LessonQuestionItem> questions, bool onlyNotClear) {
      var viewModel = new LessonDataViewModel() {
        OnlyNotClear = onlyNotClear,
      };
      viewModel.SetQuestions(questions);
      return viewModel;
    }

    // コンストラクタ
    public LessonDataViewModel() {
      Timer = TimerUtil.CreateStudyTimer(this);
    }

    /// <summary>
    /// 問題一覧を設定し、最初の問題へ移動
    /// </summary>
    private void SetQuestions(List<LessonQuestionItem> questions) {
      for (var index = 0; index < questions.Count; index++) {
        questions[index].Index = index;
        questions[index].QuestionNo = $"{index + 1}";
      }
      QuestionCount = questions.Count;
      Questions = questions;
      MoveTo(0);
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
    private void MoveTo(int index) {
      if (0 <= index && index < QuestionCount) {
        CurrentQuestion = Questions[index];
        // The question's own limit drives the timer, so each question counts against its own
        // seconds.
        Timer.CurrentTimeLimit = TimeSpan.FromSeconds(CurrentQuestion.TimeLimit);
        HasNext = index < QuestionCount - 1;
      }
    }

    /// <summary>
    /// 現在の問題の解答時間・試行時間と時間切れを設定
    /// </summary>
    public void UpdateQuestionTimeResult() {
      // The timer stops at the answer, so AnswerTime is the time to answer and TrialTime runs on
      // through the explanation up to now. Time-up uses the timer's rule: over the limit, not at
      // it.
      CurrentQuestion.AnswerTime = TimerUtil.ToTotalSeconds(Timer.AnswerTime);
      CurrentQuestion.TrialTime = TimerUtil.ToTotalSeconds(Timer.TrialTime);
      CurrentQuestion.IsTimeUp = Timer.AnswerTime > Timer.CurrentTimeLimit;
    }

    /// <summary>
    /// 中断データを作成
    /// </summary>
    public BreakSubunitData ExportBreakData() {
      return new BreakSubunitData() {
        SubjectCd = SubjectCd,
        SubjectName = SubjectName,
        CourseCd = CourseCd,
        CourseName = CourseName,
        UnitCd = UnitCd,
        UnitName = UnitName,
        SubunitCd = SubunitCd,
        SubunitName = SubunitName,
        OnlyNotClear = OnlyNotClear,
        CurrentQuestionCd = CurrentQuestion?.QuestionCd,
        Questions = Questions.Select(question => new BreakSubunitQuestion() {
          QuestionCd = question.QuestionCd,
          IsAnxiety = question.IsAnxiety,
          IsTimeUp = question.IsTimeUp,
          IsCorrect = question.IsCorrect,
          IsAnswered = question.IsAnswered,
          AnswerTime = question.AnswerTime,
          TrialTime = question.TrialTime,
        }).ToList(),
      };
    }

    /// <summary>
    /// 小単元取組結果を作成
    /// </summary>
    public List<SubunitQuestionRequestMaster> ExportQuestionResult() {
      // Flags are sent as 1 or 0, and the working time of a question is its trial time in
      // seconds.
      return Questions.Select(question => new SubunitQuestionRequestMaster() {
        QuestionCd = question.QuestionCd,
        Result = question.IsCorrect ? 1 : 0,
        TimeUpFlg = question.IsTimeUp ? 1 : 0,
        AnxietyFlg = question.IsAnxiety ? 1 : 0,
        ClearFlg = question.IsClear ? 1 : 0,
        WorkingTime = question.TrialTime,
      }).ToList();
    }

    /// <summary>
    /// 学習タイマーがリセットされたとき
    /// </summary>
    /// <param name="currentTime"></param>
    /// <param name="displayTime"></param>
    public void OnTimerReset(TimeSpan currentTime, string displayTime) {
      // 学習画面は経過時間を表示しない
    }

    /// <summary>
    /// 学習タイマーの時間が進んだとき
    /// </summary>
    /// <param name="currentTime"></param>
    /// <param name="displayTime"></param>
    /// <param name="needsUpdateTimeUp"></param>
    public void OnTimerTick(TimeSpan currentTime, string displayTime, bool needsUpdateTimeUp) {
      // 学習画面は経過時間を表示しない
    }

    #region Dispose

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
