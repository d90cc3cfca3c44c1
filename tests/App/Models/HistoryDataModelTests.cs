/*
 * Tests HistoryDataModel.UpdateAsync against a served history response and achievement thresholds.
 * The test loads the config, restores a member session, serves the history and criteria masters,
 * and then reads the derived counts, times and flags.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Xunit;

namespace jp.co.zenvilia.Tests.App.Models;

[Collection("KzemiApi")]
public class HistoryDataModelTests
{
    [Fact]
    public async Task Update_CountsTodayOnTheServerDate_SumsTheRecentDays_AndFlagsReachedThresholds()
    {
        using var environment = new AppTestEnvironment();
        await environment.LoadAppConfigAsync();
        KzemiApi.Auth.RestoreSession("member01", "session", "auth");
        // サーバ日時は 2030-01-15。学習時間は秒
        environment.Routes["/current/juken/api/getHistoryData"] = _ => """
            {"errorCd":"","summary":{"recently":[
               {"date":"2030-01-13","doneCount":5,"clearCount":2,"workingTime":600},
               {"date":"2030-01-15","doneCount":12,"clearCount":7,"workingTime":5460}],
             "total":{"doneCount":300,"clearCount":120,"workingTime":90000,"dayCount":40},"continuousEfforts":{"dayCount":3}}}
            """;
        environment.Routes["/master/evaluation_criteria/evaluation_criteria.json"] = _ => """
            {"evaluation_criterias":[],"achievement_thresholds":[
               {"achievement_item":"done_count_today","threshold":10},{"achievement_item":"clear_count_today","threshold":8},
               {"achievement_item":"working_time_total","threshold":36000},{"achievement_item":"learning_days_continuous","threshold":3}]}
            """;
        // Drops any loaded criteria so the model reads the thresholds served just above.
        DataManagerLoader.Clear(EvaluationCriteriaManager.Instance);

        await HistoryDataModel.Instance.UpdateAsync();

        var history = HistoryDataModel.Instance;
        // Today is the 2030-01-15 entry with 12 done. The recent sum is 5 + 12 = 17. The total of
        // 300 is taken as served.
        Assert.Equal((12, 17, 300), (history.DoneCountToday, history.DoneCountWeek, history.DoneCountTotal));
        // 5460 s is 1 h 31 min; 90000 s is 25 h 0 min.
        Assert.Equal((1, 31, 25, 0), (history.WorkingTimeTodayHour, history.WorkingTimeTodayMin, history.WorkingTimeTotalHour, history.WorkingTimeTotalMin));
        Assert.Equal((40, 3), (history.TotalStudyDays, history.ContinuousDayCount));
        // 閾値に達した項目だけ達成（閾値のない項目は未達成）
        Assert.True(history.DoneCount.TodayAchievement && history.WorkingTime.TotalAchievement && history.DayCount.ContinuousAchievement);
        // Clear today is 7, below 8; done total and day total have no threshold, so they stay
        // unreached.
        Assert.False(history.ClearCount.TodayAchievement || history.DoneCount.TotalAchievement || history.DayCount.TotalAchievement);
        Assert.Equal(2, history.RecentData.Count);
    }
}
