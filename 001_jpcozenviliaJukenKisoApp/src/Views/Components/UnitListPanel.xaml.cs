/*
 * Shows one unit as a panel. Setting Unit fills in the unit's name, the number of cleared subunits
 * and the total subunit count as text. It then picks the panel and text colors from the share of
 * subunits cleared. Because BindingContext is the panel itself, the XAML binds to these
 * properties. A click on an ExClickableBorder forwards that border's CommandParameter to
 * TapCommand.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
using System.Linq;
using System.Runtime.CompilerServices;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class UnitListPanel : BaseComponent
{
    #region "DependencyProperty"
    public static readonly BindableProperty UnitProperty =
            Extensions.ExBindableProperty.Create<UnitListPanel, DispSubunitGroup>(
                nameof(Unit));

    public static readonly BindableProperty UnitNameProperty =
        Extensions.ExBindableProperty.Create<UnitListPanel, string>(
            nameof(UnitName), string.Empty);

    public static readonly BindableProperty SubunitClearCountTextProperty =
        Extensions.ExBindableProperty.Create<UnitListPanel, string>(
            nameof(SubunitClearCountText), string.Empty);

    public static readonly BindableProperty SubunitCountTextProperty =
        Extensions.ExBindableProperty.Create<UnitListPanel, string>(
            nameof(SubunitCountText), string.Empty);

    /// <summary>
    /// These default colors match the below-half case, so they show until Unit is set.
    /// </summary>
    public static readonly BindableProperty AchievementRatePanelColorProperty =
        Extensions.ExBindableProperty.Create<UnitListPanel, Color>(
            nameof(AchievementRatePanelColor), AppColor.SubunitPanelProgressLightRed);

    public static readonly BindableProperty AchievementRatePanelTextColorProperty =
        Extensions.ExBindableProperty.Create<UnitListPanel, Color>(
            nameof(AchievementRatePanelTextColor), AppColor.SubunitPanelProgressRed);

    /// <summary>
    /// Runs with the tapped border's CommandParameter, not with the panel's own data.
    /// </summary>
    public static readonly BindableProperty TapCommandProperty =
        Extensions.ExBindableProperty.Create<UnitListPanel, Command>(
            nameof(TapCommand));
    #endregion

    #region "Public Property"
    public DispSubunitGroup Unit
    {
        get => (DispSubunitGroup)this.GetValue(UnitProperty);
        set => this.SetValue(UnitProperty, value);
    }
    public string UnitName
    {
        get => (string)this.GetValue(UnitNameProperty);
        set => this.SetValue(UnitNameProperty, value);
    }

    public string SubunitClearCountText
    {
        get => (string)this.GetValue(SubunitClearCountTextProperty);
        set => this.SetValue(SubunitClearCountTextProperty, value);
    }

    public string SubunitCountText
    {
        get => (string)this.GetValue(SubunitCountTextProperty);
        set => this.SetValue(SubunitCountTextProperty, value);
    }

    public Color AchievementRatePanelColor
    {
        get => (Color)this.GetValue(AchievementRatePanelColorProperty);
        set => this.SetValue(AchievementRatePanelColorProperty, value);
    }

    public Color AchievementRatePanelTextColor
    {
        get => (Color)this.GetValue(AchievementRatePanelTextColorProperty);
        set => this.SetValue(AchievementRatePanelTextColorProperty, value);
    }

    public new Command TapCommand
    {
        get => (Command)this.GetValue(TapCommandProperty);
        set => this.SetValue(TapCommandProperty, value);
    }
    #endregion

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (string.Equals(UnitProperty.PropertyName, propertyName))
        {
            // Unit must be non-null whenever it is set, because its members are read here without
            // a check.
            UnitName = Unit.UnitName;

            // A subunit counts as cleared only when ClearCount equals QuestionCount. For example,
            // subunits with (question, clear) of (10,10), (5,3) and (0,0) give 2 cleared out of 3,
            // since a subunit with no questions matches.
            int subunitClearCount = Unit.SubUnits.Count(subunit => subunit.QuestionCount == subunit.ClearCount);
            int subunitCount = Unit.SubUnits.Count;

            this.SubunitClearCountText = $"{subunitClearCount}";
            this.SubunitCountText = $"{subunitCount}";

            SetAchievementRateColor(subunitClearCount, subunitCount);
        }
    }

    public UnitListPanel()
    {
        InitializeComponent();
        // Binding to itself lets the XAML reach UnitName, the count texts and the colors directly.
        BindingContext = this;
    }

    /// <summary>
    /// Cleared below half gives red, all cleared gives blue with white text, and anything else
    /// gives yellow. With 5 subunits, 2 cleared is red (2 &lt; 2.5), 3 is yellow and 5 is blue.
    /// Exactly half, such as 2 of 4, fails the strict test and is yellow. Zero subunits falls
    /// through to 0 == 0 and is blue.
    /// </summary>
    private void SetAchievementRateColor(int subunitClearCount, int subunitCount)
    {
        // 達成率の確認
        if (subunitClearCount < 0.5 * subunitCount)
        {
            AchievementRatePanelColor = AppColor.SubunitPanelProgressLightRed;
            AchievementRatePanelTextColor = AppColor.SubunitPanelProgressRed;
        }
        else if (subunitClearCount == subunitCount)
        {
            AchievementRatePanelColor = AppColor.SubunitPanelProgressLightBlue;
            AchievementRatePanelTextColor = Colors.White;
        }
        else
        {
            AchievementRatePanelColor = AppColor.SubunitPanelProgressLightYellow;
            AchievementRatePanelTextColor = AppColor.SubunitPanelProgressYellow;
        }
    }

    private void UnitPanel_Clicked(object sender, System.EventArgs e)
    {
        // Senders of other types are ignored, and a null TapCommand leaves the click without
        // effect.
        if (sender is Extensions.ExClickableBorder border)
        {
            TapCommand?.Execute(border.CommandParameter);
        }
    }
}
