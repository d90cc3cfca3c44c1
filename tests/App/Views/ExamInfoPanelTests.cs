/*
 * Tests ExamInfoPanel's display rules by building an ExamInfoSummaryData, wrapping it in
 * ExamListPanelDislpayData and reading the visibility, colours and text of named XAML elements.
 * Show sets the deadline relative to the current time and the question count to 10 unless given,
 * so correct counts map directly to percentages. Expected colours come from AppColor fields looked
 * up by name through reflection.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Components;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using Xunit;

namespace jp.co.zenvilia.Tests.App;

/// <summary>
/// テスト一覧のパネル: 締切間近の表示（今日から 30 日以内）と正答率の色（50% 未満・未実施 / 50-99% / 100%）
/// </summary>
[Collection(ViewTestPlatform.Name)]
public class ExamInfoPanelTests
{
    /// <summary>
    /// TermTo is written as a "yyyy-MM-dd HH:mm:ss" string; a null lastDoneDate means the exam was
    /// never taken.
    /// </summary>
    private static ExamInfoPanel Show(int daysToDeadline, string lastDoneDate, int correctCount, int questionCount = 10)
    {
        ViewTestPlatform.Init();
        var summary = new ExamInfoSummaryData
        {
            ExamName = "テスト",
            TermTo = DateTime.Now.AddDays(daysToDeadline).ToString("yyyy-MM-dd HH:mm:ss"),
            LastDoneDate = lastDoneDate,
            QuestionCount = questionCount,
            CorrectCount = correctCount,
        };
        return new ExamInfoPanel { ExamInfoSummary = new ExamListPanelDislpayData(summary) };
    }

    private static bool IsVisible(ExamInfoPanel panel, string name) => panel.FindByName<VisualElement>(name).IsVisible;

    /// <summary>
    /// 10 days falls inside the 30-day window, 40 falls outside it, and -1 (already past) also
    /// shows the ahead area rather than the deadline area.
    /// </summary>
    [Theory]
    [InlineData(10, true)]
    [InlineData(40, false)]
    [InlineData(-1, false)]
    public void Deadline_IsNearWithinThirtyDays(int daysToDeadline, bool near)
    {
        var panel = Show(daysToDeadline, null, 0);

        Assert.Equal(near, IsVisible(panel, "TermAreaDeadline"));
        Assert.Equal(!near, IsVisible(panel, "TermAreaAhead"));
        // 未実施: 受験ボタンを出し、正答率は出さない
        Assert.True(IsVisible(panel, "StartExamBtn"));
        Assert.False(IsVisible(panel, "CorrectAnswerRateBorder"));
    }

    /// <summary>
    /// With 10 questions, 4 correct is 40% (below 50), 5 is exactly 50% (the bottom of the middle
    /// band) and 10 is 100%.
    /// </summary>
    [Theory]
    [InlineData(4, "LightRed", "Red")]
    [InlineData(5, "LightYellow", "Yellow")]
    [InlineData(10, "LightBlue", "White")]
    public void CorrectRate_ColoursTheBadge(int correctCount, string background, string text)
    {
        // A non-null LastDoneDate marks the exam as done, which shows the rate badge and
        // HasWorkedBtn.
        var panel = Show(10, "2026-01-01 10:00:00", correctCount);

        var border = panel.FindByName<Border>("CorrectAnswerRateBorder");
        Assert.True(border.IsVisible);
        Assert.Equal(Of(background), ((SolidColorBrush)border.Stroke).Color);
        Assert.Equal(Of(background), border.BackgroundColor);
        Assert.Equal(Of(text), panel.FindByName<Label>("CorretAnswerRate").TextColor);
        Assert.True(IsVisible(panel, "HasWorkedBtn"));
    }

    [Fact]
    public void CorrectRate_ShowsTheWholePercent()
    {
        // 29/100 は 2 進の小数で割り切れないが、29% と出る
        var panel = Show(10, "2026-01-01 10:00:00", 29, questionCount: 100);

        // The label holds only the whole number, with no percent sign.
        Assert.Equal("29", panel.FindByName<Label>("CorretAnswerRate").Text);
    }

    /// <summary>
    /// AppColor.SubunitPanelProgress{name}（White は白）
    /// </summary>
    private static Color Of(string name)
        => name == "White" ? Colors.White : (Color)typeof(AppColor).GetField("SubunitPanelProgress" + name).GetValue(null);
}
