/*
 * Shows a title and a clear count in a reusable panel whose XAML binds to the panel's own bindable
 * properties, with IsShowDirection starting out true. The constructor makes the panel its own
 * binding context, so setting Title, ClearCount or IsShowDirection updates the layout directly.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

/// <summary>
/// クリア数表示パネルコンポーネント
/// </summary>
public partial class ClearCountPanel : Base.BaseComponent
{
    #region バインディングプロパティ

    /// <summary>
    /// タイトルバインディングプロパティ
    /// </summary>
    public static readonly BindableProperty TitleProperty = ExBindableProperty.Create<ClearCountPanel, string>(nameof(Title), "Dummy");

    /// <summary>
    /// クリア数バインディングプロパティ
    /// </summary>
    public static readonly BindableProperty ClearCountProperty = ExBindableProperty.Create<ClearCountPanel, int>(nameof(ClearCount));

    /// <summary>
    /// 方向表示バインディングプロパティ
    /// </summary>
    public static readonly BindableProperty IsShowDirectionProperty = ExBindableProperty.Create<ClearCountPanel, bool>(nameof(IsShowDirection), true);

    #endregion バインディングプロパティ

    #region プロパティ

    /// <summary>
    /// タイトル
    /// </summary>
    public string Title
    {
        // Title defaults to "Dummy", so a panel whose title is never set shows that text.
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>
    /// クリア数
    /// </summary>
    public int ClearCount
    {
        get => (int)GetValue(ClearCountProperty);
        set => SetValue(ClearCountProperty, value);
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
    public ClearCountPanel()
    {
        InitializeComponent();
        // With the panel as its own context, inner bindings read Title, ClearCount and
        // IsShowDirection. A binding placed on this control from a parent page also resolves
        // against the control unless it names its own source.
        BindingContext = this;
    }
}
