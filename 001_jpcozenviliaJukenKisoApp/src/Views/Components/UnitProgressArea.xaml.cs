/*
 * Draws overall progress bars and goal markers from a GetUnitsApiResponse. Setting UnitsInfo sets
 * the goal labels at once. It then queues work on the dispatcher that, after a 10 ms wait, sizes
 * both bars from ProgressBase.Width and the totals across all units. After sizing the bars, it
 * places the monthly and final goal panels at their percentage points on the same track. Taps on a
 * goal panel are passed on through GoalHelpTapEvent.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class UnitProgressArea : BaseComponent
{
    /// <summary>
    /// Subtracted from ProgressBase.Width to get the usable track length for both bars and both
    /// goal markers.
    /// </summary>
    private readonly int baseProgressBarMargin = 8;
    /// <summary>
    /// Any nonzero bar is drawn at least this wide, so a tiny share stays visible.
    /// </summary>
    private const double MIN_PROGRESS_WIDTH = 19;

    #region  "DependencyProperty"
    public static readonly BindableProperty UnitsInfoProperty =
        Extensions.ExBindableProperty.Create<UnitProgressArea, GetUnitsApiResponse>(
            nameof(UnitsInfo));

    public static readonly BindableProperty UncorrectProgressProperty =
        Extensions.ExBindableProperty.Create<UnitProgressArea, double>(
            nameof(UncorrectProgress), 0);

    public static readonly BindableProperty ClearProgressProperty =
        Extensions.ExBindableProperty.Create<UnitProgressArea, double>(
            nameof(ClearProgress), 0);
    #endregion

    #region "Public Property"
    public GetUnitsApiResponse UnitsInfo
    {
        get => (GetUnitsApiResponse)this.GetValue(UnitsInfoProperty);
        set => this.SetValue(UnitsInfoProperty, value);
    }

    /// <summary>
    /// 未採点の進捗バーの長さ. \
    /// 実際は未採点と採点済みの長さの和.
    /// </summary>
    public double UncorrectProgress
    {
        get => (double)this.GetValue(UncorrectProgressProperty);
        set => this.SetValue(UncorrectProgressProperty, value);
    }

    /// <summary>
    /// 採点済みの進捗バーの長さ.
    /// </summary>
    public double ClearProgress
    {
        get => (double)this.GetValue(ClearProgressProperty);
        set => this.SetValue(ClearProgressProperty, value);
    }
    #endregion

    /// <summary>
    /// Public delegate field rather than an event, so callers can also replace or clear it
    /// outright.
    /// </summary>
    public System.EventHandler? GoalHelpTapEvent;
    /// <summary>
    /// 目標ヘルプのイベントハンドラを登録しているか.
    /// </summary>
    public bool IsSetGoalHelpTapEvent
    {
        get
        {
            // With no handler the lifted comparison null > 0 is false, so this returns false.
            return this.GoalHelpTapEvent?.GetInvocationList()?.Length > 0;
        }
    }

    public UnitProgressArea()
    {
        InitializeComponent();
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (string.Equals(UnitsInfoProperty.PropertyName, propertyName))
        {
            this.SetGoalText();

            // GenerateProgressBar reads ProgressBase.Width, so it runs later on the dispatcher
            // after a short delay instead of inside the property change.
            this.Dispatcher.Dispatch(async () =>
            {
                await Task.Delay(10);
                this.GenerateProgressBar();
            });
        }
    }

    /// <summary>
    /// プログレスバーを生成する.
    /// </summary>
    private void GenerateProgressBar()
    {
        double baseParent = ProgressBase.Width - this.baseProgressBarMargin;

        int nigateCount = UnitsInfo.Units.GetTotalNigateCount();
        int clearCount = UnitsInfo.Units.GetTotalClearCount();
        int questionCount = UnitsInfo.Units.GetTotalQuestionCount();

        // The first bar covers nigate plus cleared, so it spans the cleared bar as well. Example:
        // a track of 300, nigate 10, clear 20 and question 60 give 0.5 → 150 and 20/60 → 100.
        // Clear 1 of 100 gives 3, which is raised to 19. With questionCount and the counts all 0,
        // 0/0 is NaN, which fails > 0 and yields 0.
        double uncorrectProgressWidth = ((double)nigateCount + clearCount) / questionCount;
        this.UncorrectProgress = uncorrectProgressWidth > 0 ?
            Math.Max(baseParent * uncorrectProgressWidth, MIN_PROGRESS_WIDTH) : 0.0;

        double clearProgressWidth = (double)clearCount / questionCount;
        this.ClearProgress = clearProgressWidth > 0 ?
            Math.Max(baseParent * clearProgressWidth, MIN_PROGRESS_WIDTH) : 0.0;

        this.SetGoalPanelLayout();
    }

    /// <summary>
    /// 目標パネルのレイアウトを指定する.
    /// </summary>
    private void SetGoalPanelLayout()
    {
        double baseParent = ProgressBase.Width - this.baseProgressBarMargin;
        // Goals are percentages of the track. A MonthlyGoal of 40 on a 300 track gives 120, and a
        // null goal gives 0.
        double monthlyGoalPoint = baseParent * ((UnitsInfo.MonthlyGoal ?? 0) * 0.01);
        double finalGoalPoint = baseParent * ((UnitsInfo.FinalGoal ?? 0) * 0.01);

        // Subtracting half the panel width centers the panel on its goal point. For example, a
        // 60-wide panel at 120 starts at x = 90.
        Rect monthlyBounds = new Rect(
            monthlyGoalPoint - (MonthlyGoalPanel.Width / 2),
            y: 0,
            Microsoft.Maui.Controls.AbsoluteLayout.AutoSize,
            Microsoft.Maui.Controls.AbsoluteLayout.AutoSize);
        // The y values of 0 and 10 give the final goal panel a vertical offset from the monthly
        // one.
        Rect finalBounds = new Rect(
            finalGoalPoint - (FinalGoalPanel.Width / 2),
            y: 10,
            Microsoft.Maui.Controls.AbsoluteLayout.AutoSize,
            Microsoft.Maui.Controls.AbsoluteLayout.AutoSize);

        MonthlyGoalPanelLayout.SetLayoutBounds(MonthlyGoalPanel, monthlyBounds);
        // The layouts are made fully opaque only after their panels have been placed.
        MonthlyGoalPanelLayout.Opacity = 1;

        FinalGoalPanelLayout.SetLayoutBounds(FinalGoalPanel, finalBounds);
        FinalGoalPanelLayout.Opacity = 1;
    }

    private void SetGoalText()
    {
        // The fixed Japanese labels are used only when the response gives a null label.
        MonthlyGoalPanel.PanelText = UnitsInfo.MonthlyGoalLabel ?? "当月目標";
        FinalGoalPanel.PanelText = UnitsInfo.FinalGoalLabel ?? "最終目標";
    }

    /// <summary>
    /// ゴールパネルのタップハンドラ.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ExClickableBorder_Clicked(object sender, System.EventArgs e)
    {
        // Passes on the tapped element as sender, together with the original event args.
        this.GoalHelpTapEvent?.Invoke(sender, e);
    }
}
