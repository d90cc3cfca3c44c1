/*
 * Shows a title and a count of solved questions in a reusable panel whose XAML binds to the
 * panel's own bindable properties, with IsShowDirection starting out true. The constructor makes
 * the panel its own binding context, so setting Title, DoneCount or IsShowDirection updates the
 * layout directly.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

/// <summary>
/// 解いた数表示パネルコンポーネント
/// </summary>
public partial class DoneCountPanel : Base.BaseComponent
{
    #region バインディングプロパティ

    /// <summary>
    /// タイトルバインディングプロパティ
    /// </summary>
    public static readonly BindableProperty TitleProperty = ExBindableProperty.Create<DoneCountPanel, string>(nameof(Title), string.Empty);

    /// <summary>
    /// 解いた数バインディングプロパティ
    /// </summary>
    public static readonly BindableProperty DoneCountProperty = ExBindableProperty.Create<DoneCountPanel, int>(nameof(DoneCount));

    /// <summary>
    /// 方向表示バインディングプロパティ
    /// </summary>
    public static readonly BindableProperty IsShowDirectionProperty = ExBindableProperty.Create<DoneCountPanel, bool>(nameof(IsShowDirection), true);

    #endregion バインディングプロパティ

    #region プロパティ

    /// <summary>
    /// タイトル
    /// </summary>
    public string Title
    {
        // Title defaults to an empty string, so an unset title shows nothing.
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>
    /// 解いた数
    /// </summary>
    public int DoneCount
    {
        get => (int)GetValue(DoneCountProperty);
        set => SetValue(DoneCountProperty, value);
    }

    /// <summary>
    /// 方向性表示
    /// </summary>
    public bool IsShowDirection
    {
        get => (bool)GetValue(IsShowDirectionProperty);
        set => SetValue(IsShowDirectionProperty, value);
    }

    #endregion プロパティ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DoneCountPanel()
    {
        InitializeComponent();
        // With the panel as its own context, inner bindings read Title, DoneCount and
        // IsShowDirection. A binding placed on this control from a parent page also resolves
        // against the control unless it names its own source.
        BindingContext = this;
    }
}
