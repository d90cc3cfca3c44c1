/*
 * Tests how LessonDataViewModel.CreateForLesson orders a subunit's questions and filters them in
 * nigate mode. It also checks resuming from ExportBreakData, and how UpdateQuestionTimeResult
 * turns answers and elapsed time into time-up, clear and anxiety flags. Each test loads the config
 * first, and lesson URLs are built against BaseUrl.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

[Collection("KzemiApi")]
public class LessonDataViewModelTests
{
    /// <summary>
    /// Builds a subunit from (code, order, clear flag, time limit) tuples; cleared questions get a
    /// LastDoneDate and uncleared ones get null.
    /// </summary>
    private static GetSubunitInfoApiResponseSubunitInfo Subunit(params (string cd, int order, int clear, int limit)[] questions) => new()
    {
        SubjectCd = "E", CourseCd = "E1", UnitCd = "E1001", SubunitCd = "E1001001", SubunitName = "小単元",
        Questions = questions.Select(q => new SubunitQuestion
        {
            QuestionCd = q.cd, QuestionOrder = q.order, ClearFlg = q.clear, TimeLimit = q.limit,
            FilePath = $"q/{q.cd}.html", LastDoneDate = q.clear == 1 ? "2030-01-01" : null,
        }).ToList(),
    };

    [Fact]
    public async Task CreateForLesson_OrdersTheQuestions_AndForNigateKeepsOnlyTheUncleared()
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        // Given out of order, so the ordering below comes from QuestionOrder.
        var subunit = Subunit(("Q3", 3, 0, 30), ("Q1", 1, 1, 30), ("Q2", 2, 0, 30));

        var all = LessonDataViewModel.CreateForLesson(subunit, false);
        var nigate = LessonDataViewModel.CreateForLesson(subunit, true);

        // All questions are kept and sorted by order. Cleared Q1 makes the lesson count as already
        // answered.
        Assert.Equal(["Q1", "Q2", "Q3"], all.Questions.Select(q => q.QuestionCd));
        Assert.True(all.IsAlreadyAnswered);
        // Nigate keeps only uncleared Q2 and Q3, so none of them is already answered.
        Assert.Equal(["Q2", "Q3"], nigate.Questions.Select(q => q.QuestionCd));
        Assert.False(nigate.IsAlreadyAnswered);
        // The URL is BaseUrl, where the loaded config points, joined with the question's FilePath.
        Assert.Equal(environment.BaseUrl + "/q/Q2.html", nigate.CurrentQuestion.LessonUrl);
        Assert.True(nigate.HasNext);
    }

    [Fact]
    public async Task ResumedLesson_ContinuesAtTheSavedQuestion_WithTheSavedAnswers()
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        var first = LessonDataViewModel.CreateForLesson(Subunit(("Q1", 1, 0, 30), ("Q2", 2, 0, 30)), false);
        // Marks Q1 as answered correctly but with anxiety before moving to Q2, so the break data
        // carries both position and answers.
        first.CurrentQuestion.IsCorrect = first.CurrentQuestion.IsAnxiety = first.CurrentQuestion.IsAnswered = true;
        first.MoveToNext();

        // A fresh subunit with the same questions is used, so position and answers can only come
        // from the break data.
        var resumed = LessonDataViewModel.CreateForLesson(Subunit(("Q1", 1, 0, 30), ("Q2", 2, 0, 30)), false, first.ExportBreakData());

        Assert.Equal("Q2", resumed.CurrentQuestion.QuestionCd);
        // Q2 is the last question, so there is nothing after it.
        Assert.False(resumed.HasNext);
        Assert.True(resumed.Questions[0].IsCorrect && resumed.Questions[0].IsAnxiety && resumed.Questions[0].IsAnswered);
    }

    [Fact]
    public async Task AnsweredQuestions_AreTimedUpOverTheirLimit_AndClearOnlyWhenCorrectInTimeWithoutAnxiety()
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        // Q1 allows 1 s and the others allow 60 s, so only Q1 can time out here.
        var vm = LessonDataViewModel.CreateForLesson(Subunit(("Q1", 1, 0, 1), ("Q2", 2, 0, 60), ("Q3", 3, 0, 60)), false);

        // Q1 は制限1秒を超えて解答、Q2 は時間内に正解、Q3 は時間内に正解だが不安
        vm.Timer.Reset();
        vm.Timer.Start();
        // Waits 2.5 s so Q1 goes past its limit, and AnswerTime lands between 2 and 3.
        await Task.Delay(2500);
        vm.Timer.Stop();
        vm.CurrentQuestion.IsCorrect = true;
        vm.UpdateQuestionTimeResult();
        vm.MoveToNext();
        vm.CurrentQuestion.IsCorrect = true;
        vm.UpdateQuestionTimeResult();
        vm.MoveToNext();
        vm.CurrentQuestion.IsCorrect = vm.CurrentQuestion.IsAnxiety = true;
        vm.UpdateQuestionTimeResult();

        Assert.True(vm.Questions[0].IsTimeUp);
        Assert.InRange(vm.Questions[0].AnswerTime, 2, 3);
        // All three are correct. Only Q2 clears, because Q1 timed up and Q3 carries anxiety.
        Assert.Equal((3, 1, 1, 1), (vm.TotalCorrectCount, vm.TotalClearCount, vm.TotalTimeupCount, vm.TotalAnxietyCount));
        // Each tuple is Result, TimeUpFlg, ClearFlg and AnxietyFlg for Q1, Q2 and Q3 in order.
        Assert.Equal([(1, 1, 0, 0), (1, 0, 1, 0), (1, 0, 0, 1)],
            vm.ExportQuestionResult().Select(r => (r.Result, r.TimeUpFlg, r.ClearFlg, r.AnxietyFlg)));
    }
}
