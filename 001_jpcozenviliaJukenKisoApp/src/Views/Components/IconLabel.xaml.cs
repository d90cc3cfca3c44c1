/*
 * Label with an optional icon, exposed as bindable properties for text, text color, font size,
 * decorations, font attributes, icon and background. The class holds no logic of its own; the
 * values go through GetValue and SetValue so bindings and styles can set them. Unless set, the
 * text is AppColor.TextBlack at size 10 with no decorations or attributes, on a transparent
 * background.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class IconLabel : BaseComponent
{
    public static readonly BindableProperty LabelTextProperty
        = ExBindableProperty.Create<IconLabel, string>(nameof(LabelText));
    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
    }

    public static readonly BindableProperty LabelTextColorProperty
        = ExBindableProperty.Create<IconLabel, Color>(nameof(LabelTextColor), AppColor.TextBlack);
    public Color LabelTextColor
    {
        get => (Color)GetValue(LabelTextColorProperty);
        set => SetValue(LabelTextColorProperty, value);
    }

    /// <summary>
    /// Declared as int with a default of 10, so only whole-number sizes can be stored.
    /// </summary>
    public static readonly BindableProperty FontSizeProperty
        = ExBindableProperty.Create<IconLabel, int>(nameof(FontSize), 10);
    public int FontSize
    {
        get => (int)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    /// <summary>
    /// The property has the same name as its enum type. Inside this class, TextDecorations.None in
    /// the default still refers to the enum member.
    /// </summary>
    public static readonly BindableProperty TextDecorationsProperty
        = ExBindableProperty.Create<IconLabel, TextDecorations>(nameof(TextDecorations), TextDecorations.None);
    public TextDecorations TextDecorations
    {
        get => (TextDecorations)GetValue(TextDecorationsProperty);
        set => SetValue(TextDecorationsProperty, value);
    }

    public static readonly BindableProperty LabelFontAttributesProperty
        = ExBindableProperty.Create<IconLabel, FontAttributes>(nameof(LabelFontAttributes), FontAttributes.None);
    public FontAttributes LabelFontAttributes
    {
        get => (FontAttributes)GetValue(LabelFontAttributesProperty);
        set => SetValue(LabelFontAttributesProperty, value);
    }

    /// <summary>
    /// Like LabelText, no default is passed, so the initial value is whatever
    /// ExBindableProperty.Create supplies.
    /// </summary>
    public static readonly BindableProperty IconProperty
        = ExBindableProperty.Create<IconLabel, ImageSource>(nameof(Icon));
    public ImageSource Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public static readonly BindableProperty PanelBackgroundColorProperty
        = ExBindableProperty.Create<IconLabel, Color>(nameof(PanelBackgroundColor), AppColor.Transparent);
    public Color PanelBackgroundColor
    {
        get => (Color)GetValue(PanelBackgroundColorProperty);
        set => SetValue(PanelBackgroundColorProperty, value);
    }

    public IconLabel() => InitializeComponent();
}
