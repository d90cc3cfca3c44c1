/*
 * A Label with an AutoSizeText flag held as a bindable property so it can be set from XAML or
 * bindings; this class only stores the flag and never resizes text itself.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ラベル拡張
/// </summary>
/// <remarks>AutoSizeTextはプラットフォームのハンドラー（ExLabelHandler）が反映する。</remarks>
public class ExLabel : Label
{
    /// <summary>
    /// 枠に収まるよう文字サイズを縮めるか
    /// </summary>
    public static readonly BindableProperty AutoSizeTextProperty = ExBindableProperty.Create<ExLabel, bool>(nameof(AutoSizeText));

    /// <summary>
    /// 枠に収まるよう文字サイズを縮めるか
    /// </summary>
    public bool AutoSizeText
    {
        get { return (bool)GetValue(AutoSizeTextProperty); }
        set { SetValue(AutoSizeTextProperty, value); }
    }
}
