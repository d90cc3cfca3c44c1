/*
 * A Picker with the same padding and underline properties as ExEntry, held as bindable properties;
 * IsBackgroundVisible defaults to true. The class only stores the values, and drawing them is left
 * to the platform handler.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ピッカー拡張
/// </summary>
/// <remarks>各プロパティはプラットフォームのハンドラー（ExPickerHandler）が反映する。</remarks>
public class ExPicker : Picker
{
    /// <summary>
    /// 内側の余白（インチ単位）
    /// </summary>
    public static readonly BindableProperty PaddingProperty = ExBindableProperty.Create<ExPicker, Thickness>(nameof(Padding));

    /// <summary>
    /// 背景（下線）を表示するか
    /// </summary>
    public static readonly BindableProperty IsBackgroundVisibleProperty = ExBindableProperty.Create<ExPicker, bool>(nameof(IsBackgroundVisible), true);

    /// <summary>
    /// 内側の余白（インチ単位）
    /// </summary>
    public Thickness Padding
    {
        get { return (Thickness)GetValue(PaddingProperty); }
        set { SetValue(PaddingProperty, value); }
    }

    /// <summary>
    /// 背景（下線）を表示するか
    /// </summary>
    public bool IsBackgroundVisible
    {
        // Set this to false to drop the underline; the true default keeps pickers looking like
        // entries.
        get { return (bool)GetValue(IsBackgroundVisibleProperty); }
        set { SetValue(IsBackgroundVisibleProperty, value); }
    }
}
