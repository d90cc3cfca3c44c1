/*
 * A Grid that raises Clicked when tapped, using a tap recognizer it attaches to itself in the
 * constructor; taps while it is disabled or hidden are dropped. The event carries only the grid
 * itself as sender and empty args, so a handler reads CommandParameter from the sender to learn
 * which item was tapped.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// タップ可能なGrid拡張
/// </summary>
public class ExClickableGrid : ExGrid
{
    /// <summary>
    /// コマンドパラメータ（タップされた項目をClickedの受け手に渡す）
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty = ExBindableProperty.Create<ExClickableGrid, object>(nameof(CommandParameter));

    /// <summary>
    /// タップイベント
    /// </summary>
    public event EventHandler Clicked;

    /// <summary>
    /// コマンドパラメータ
    /// </summary>
    public object CommandParameter
    {
        get { return GetValue(CommandParameterProperty); }
        set { SetValue(CommandParameterProperty, value); }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExClickableGrid()
    {
        var recognizer = new TapGestureRecognizer();
        recognizer.Tapped += OnTapped;
        GestureRecognizers.Add(recognizer);
    }

    /// <summary>
    /// タップ時（無効・非表示の間は無視する）
    /// </summary>
    private void OnTapped(object sender, EventArgs e)
    {
        // Both flags are read at tap time, so changing IsEnabled or IsVisible later takes effect
        // without touching the recognizer.
        if (IsEnabled && IsVisible)
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
