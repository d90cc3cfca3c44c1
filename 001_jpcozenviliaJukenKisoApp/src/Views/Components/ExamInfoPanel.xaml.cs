/*
 * Shows one exam's summary card. Each change of ExamInfoSummary reaches OnPropertyChanged, which
 * calls SetPanelData to copy the summary's values onto the named elements. HasWorked switches
 * between the answer-rate display with the result button and the not-done panel with the start
 * button. HasDeadLineNear picks one of the two term areas. The button handlers pass the summary to
 * its own commands, so the data object decides what starting an exam or checking a result does.
 */
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using System.Runtime.CompilerServices;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class ExamInfoPanel : BaseComponent
{
    /// <summary>
    /// Setting this property, including through a binding, refreshes the whole panel through
    /// OnPropertyChanged and SetPanelData.
    /// </summary>
    public static readonly BindableProperty ExamInfoSummaryProperty
    = ExBindableProperty.Create<ExamInfoPanel, ExamListPanelDislpayData>("ExamInfoSummary");

    public ExamListPanelDislpayData ExamInfoSummary
    {
        get => (ExamListPanelDislpayData)GetValue(ExamInfoSummaryProperty);
        set => SetValue(ExamInfoSummaryProperty, value);
    }

    /// <summary>
    /// SetPanelData overwrites this from TermToForDisp on each summary change, so a value set from
    /// outside lasts only until the next summary arrives.
    /// </summary>
    public static readonly BindableProperty TermToTextProperty
    = ExBindableProperty.Create<ExamInfoPanel, string>("TermToText", string.Empty);

    public string TermToText
    {
        get => (string)GetValue(TermToTextProperty);
        set => SetValue(TermToTextProperty, value);
    }

    public ExamInfoPanel()
    {
        InitializeComponent();
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName =null)
    {
        base.OnPropertyChanged(propertyName);
        // Only the summary's name triggers a refresh. SetPanelData setting TermToText raises this
        // method again with a different name, so there is no loop.
        if (String.Equals(ExamInfoSummaryProperty.PropertyName, propertyName))
            SetPanelData();
    }
    /// <summary>
    /// Runs on every change of ExamInfoSummary, including a change to null, in which case the
    /// panel is left as it is.
    /// </summary>
    private void SetPanelData()
    {
        if (ExamInfoSummary == null)
            return;
        // Each pair here and below is set with opposite values, so exactly one element of each
        // pair is visible.
        CorrectAnswerRateBorder.IsVisible = ExamInfoSummary.HasWorked;
        NotDonePanel.IsVisible = !ExamInfoSummary.HasWorked;

        CorretAnswerRate.Text = ExamInfoSummary.CorrectAnswerRate.ToString();
        CorrectAnswerRateBorder.Stroke = ExamInfoSummary.CorrectAnswerRateBorderStroke;
        // Stroke and background take the same color, so the border and its fill look like one
        // block.
        CorrectAnswerRateBorder.BackgroundColor = ExamInfoSummary.CorrectAnswerRateBorderStroke;
        CorretAnswerRate.TextColor = ExamInfoSummary.CorrectAnswerRateBorderTextColor;
        CorretAnswerRateText.TextColor = ExamInfoSummary.CorrectAnswerRateBorderTextColor;

        ExamName.Text = ExamInfoSummary.ExamName;
        TermToText = ExamInfoSummary.TermToForDisp;

        TermAreaDeadline.IsVisible = ExamInfoSummary.HasDeadLineNear;
        TermAreaAhead.IsVisible = !ExamInfoSummary.HasDeadLineNear;

        StartExamBtn.IsVisible = !ExamInfoSummary.HasWorked;
        HasWorkedBtn.IsVisible = ExamInfoSummary.HasWorked;
    }

    private void StartExamBtn_Clicked(object sender, EventArgs e)
    {
        // The summary is also the command parameter, so one shared command can tell which exam was
        // tapped. A null command does nothing.
        ExamInfoSummary.StartExamCommand?.Execute(ExamInfoSummary);
    }

    private void CheckResultBtn_Clicked(object sender, EventArgs e)
    {
        ExamInfoSummary.CheckResultCommand?.Execute(ExamInfoSummary);
    }
}
