/*
 * An Entry with three extra bindable properties, so padding, the underline background and the edit
 * menu can be set from XAML or bindings. The class only stores these values and draws nothing
 * itself; IsBackgroundVisible and IsEditMenuEnabled default to true, so the underline and the menu
 * stay on unless a page turns them off.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// エントリー拡張
/// </summary>
/// <remarks>各プロパティはプラットフォームのハンドラー（ExEntryHandler）が反映する。</remarks>
public class ExEntry : Entry
{
    /// <summary>
    /// 内側の余白（インチ単位）
    /// </summary>
    public static readonly BindableProperty PaddingProperty = ExBindableProperty.Create<ExEntry, Thickness>(nameof(Padding));

    /// <summary>
    /// 背景（下線）を表示するか
    /// </summary>
    public static readonly BindableProperty IsBackgroundVisibleProperty = ExBindableProperty.Create<ExEntry, bool>(nameof(IsBackgroundVisible), true);

    /// <summary>
    /// コピー・貼り付けなどの編集メニューを使うか
    /// </summary>
    public static readonly BindableProperty IsEditMenuEnabledProperty = ExBindableProperty.Create<ExEntry, bool>(nameof(IsEditMenuEnabled), true);

    /// <summary>
    /// 内側の余白（インチ単位）
    /// </summary>
    public Thickness Padding
    {
        // The getter returns the stored Thickness unchanged; no unit conversion happens in this
        // class.
        get { return (Thickness)GetValue(PaddingProperty); }
        set { SetValue(PaddingProperty, value); }
    }

    /// <summary>
    /// 背景（下線）を表示するか
    /// </summary>
    public bool IsBackgroundVisible
    {
        get { return (bool)GetValue(IsBackgroundVisibleProperty); }
        set { SetValue(IsBackgroundVisibleProperty, value); }
    }

    /// <summary>
    /// コピー・貼り付けなどの編集メニューを使うか
    /// </summary>
    public bool IsEditMenuEnabled
    {
        // Because the default is true, a page must set this to false to take away copy and paste.
        get { return (bool)GetValue(IsEditMenuEnabledProperty); }
        set { SetValue(IsEditMenuEnabledProperty, value); }
    }
}
