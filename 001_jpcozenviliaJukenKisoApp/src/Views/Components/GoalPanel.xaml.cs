/*
 * Panel whose look is set entirely through bindable properties: background, text, icon, text and
 * border colors, and whether an upper and a bottom polyline are shown. The class has no logic
 * beyond loading its layout. Each property stores its value through GetValue and SetValue, so it
 * can be set by bindings or styles. Unless set, the panel is black with white text and border and
 * both polylines hidden.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class GoalPanel : BaseComponent
{
    /// <summary>
    /// Defaults to black, so the white text and border defaults below contrast with it.
    /// </summary>
    public static readonly BindableProperty PanelBackgroundColorProperty
        = ExBindableProperty.Create<GoalPanel, Color>(nameof(PanelBackgroundColor), Colors.Black);
    public Color PanelBackgroundColor
    {
        get => (Color)GetValue(PanelBackgroundColorProperty);
        set => SetValue(PanelBackgroundColorProperty, value);
    }

    /// <summary>
    /// No default is passed here, so the initial value is whatever ExBindableProperty.Create
    /// supplies.
    /// </summary>
    public static readonly BindableProperty PanelTextProperty
        = ExBindableProperty.Create<GoalPanel, string>(nameof(PanelText));
    public string PanelText
    {
        get => (string)GetValue(PanelTextProperty);
        set => SetValue(PanelTextProperty, value);
    }

    public static readonly BindableProperty IconImageSourceProperty
        = ExBindableProperty.Create<GoalPanel, ImageSource>(nameof(IconImageSource));
    public ImageSource IconImageSource
    {
        get => (ImageSource)GetValue(IconImageSourceProperty);
        set => SetValue(IconImageSourceProperty, value);
    }

    public static readonly BindableProperty PanelTextColorProperty
        = ExBindableProperty.Create<GoalPanel, Color>(nameof(PanelTextColor), Colors.White);
    public Color PanelTextColor
    {
        get => (Color)GetValue(PanelTextColorProperty);
        set => SetValue(PanelTextColorProperty, value);
    }

    public static readonly BindableProperty PanelBorderColorProperty
        = ExBindableProperty.Create<GoalPanel, Color>(nameof(PanelBorderColor), Colors.White);
    public Color PanelBorderColor
    {
        get => (Color)GetValue(PanelBorderColorProperty);
        set => SetValue(PanelBorderColorProperty, value);
    }

    /// <summary>
    /// Both polyline flags default to false and are independent of each other, so one, both or
    /// neither can be shown.
    /// </summary>
    public static readonly BindableProperty IsVisibleUpperPolylineProperty
        = ExBindableProperty.Create<GoalPanel, bool>(nameof(IsVisibleUpperPolyline), false);
    public bool IsVisibleUpperPolyline
    {
        get => (bool)GetValue(IsVisibleUpperPolylineProperty);
        set => SetValue(IsVisibleUpperPolylineProperty, value);
    }

    public static readonly BindableProperty IsVisibleBottomPolylineProperty
        = ExBindableProperty.Create<GoalPanel, bool>(nameof(IsVisibleBottomPolyline), false);
    public bool IsVisibleBottomPolyline
    {
        get => (bool)GetValue(IsVisibleBottomPolylineProperty);
        set => SetValue(IsVisibleBottomPolylineProperty, value);
    }

    public GoalPanel() => InitializeComponent();
}
