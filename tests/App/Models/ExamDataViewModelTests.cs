/*
 * Tests ExamDataViewModel.CreateForResult's correct count, rate, time stars and total grade. The
 * graded test loads the evaluation criteria master from the test server and sets the user's course
 * to U1, so the criteria for U1 apply. The rate test needs only the exam data.
 */
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

[Collection("KzemiApi")]
public class ExamDataViewModelTests
{
    /// <summary>
    /// The time limit is 1800 s. Stars fall from 3 at 1800 to 2 at 1900, 1 at 2101 and 0 at 2500.
    /// At a 60% rate the grade is A within the limit and B once working time exceeds it.
    /// </summary>
    [Theory]
    [InlineData(1800, 3, "A")]
    [InlineData(1900, 2, "B")]
    [InlineData(2101, 1, "B")]
    [InlineData(2500, 0, "B")]
    public async Task ExamResult_ScoresDoneQuestions_AndGradesTheRateOneStepDownOverTime(int workingTime, int timeStars, string grade)
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        environment.Routes["/master/evaluation_criteria/evaluation_criteria.json"] = _ => """
            {"evaluation_criterias":[{"univ_course_cd":"U1","exam_evaluation_criterias":
              {"correct_rate_high":80,"correct_rate_middle":60,"correct_rate_low":40,"senior_correct_rate":50,"image_url":""}}]}
            """;
        await DataManagerLoader.LoadParallel(EvaluationCriteriaManager.Instance);
        // Matches the univ_course_cd of the served criteria entry.
        UserInfoManager.Instance.UnivCourseCd = "U1";
        // 5問中、解答済みの正解が3問（未解答の問題は結果が1でも誤答）
        var results = new[] { (1, "2030-01-10"), (1, "2030-01-10"), (0, "2030-01-10"), (1, "2030-01-10"), (1, null) };
        var exam = new ExamInfoDetailData
        {
            ExamCd = "X1", ExamName = "テスト", TimeLimit = 1800, WorkingTime = workingTime, LastDoneDate = "2030-01-10",
            Questions = results.Select((r, i) => new ExamQuestionDetail { QuestionCd = $"Q{i}", QuestionOrder = i, FilePath = "x.html", Result = r.Item1, LastDoneDate = r.Item2 }).ToList(),
        };

        var vm = ExamDataViewModel.CreateForResult(exam);

        Assert.Equal((3, 60), (vm.CorrectCount, vm.CorrectRate));
        Assert.Equal(timeStars, vm.GetTimeEvaluation());
        Assert.Equal(grade, vm.GetTotalEvaluation());
        // The course code lives on a shared instance and is cleared for later tests.
        UserInfoManager.Instance.Clear();
    }

    /// <summary>
    /// No environment or criteria are needed, because the rate uses only the exam's own questions.
    /// </summary>
    [Fact]
    public void ExamResult_RateIsTheWholePercent()
    {
        // 100 問中 58 問正解は 58%（58/100*100 は 57.99… になる）
        var exam = new ExamInfoDetailData
        {
            ExamCd = "X1", ExamName = "テスト", TimeLimit = 1800, WorkingTime = 1800, LastDoneDate = "2030-01-10",
            Questions = Enumerable.Range(0, 100).Select(i => new ExamQuestionDetail { QuestionCd = $"Q{i}", QuestionOrder = i, FilePath = "x.html", Result = i < 58 ? 1 : 0, LastDoneDate = "2030-01-10" }).ToList(),
        };

        Assert.Equal(58, ExamDataViewModel.CreateForResult(exam).CorrectRate);
    }
}
