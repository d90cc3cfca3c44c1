/*
 * Wraps an inner text input, TextInput, as a component that exposes its text, placeholder, return
 * key type, keyboard and length limit as bindable properties, and relays completion outward. Text
 * and Placeholder bind two-way, so edits flow back to a bound source, while ReturnType, Keyboard
 * and MaxLength are one-way. Focus and Unfocus act on both the wrapper and the inner input. The
 * input's Completed event is re-raised as Submitted.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

/// <summary>
/// 入力欄コンポーネント
/// </summary>
public partial class EntryView : Base.BaseComponent
{
    #region バインディングプロパティ

    /// <summary>
    /// テキストバインディングプロパティ
    /// </summary>
    public static readonly BindableProperty TextProperty = ExBindableProperty.Create<EntryView, string>(nameof(Text), null, BindingMode.TwoWay);

    /// <summary>
    /// プレースホルダーバインディングプロパティ
    /// </summary>
    public static readonly BindableProperty PlaceholderProperty = ExBindableProperty.Create<EntryView, string>(nameof(Placeholder), null, BindingMode.TwoWay);

    /// <summary>
    /// リターンキータイプバインディングプロパティ
    /// </summary>
    public static readonly BindableProperty ReturnTypeProperty = ExBindableProperty.Create<EntryView, ReturnType>(nameof(ReturnType), ReturnType.Default, BindingMode.OneWay);

    /// <summary>
    /// キーボードバインディングプロパティ
    /// </summary>
    public static readonly BindableProperty KeyboardProperty = ExBindableProperty.Create<EntryView, Keyboard>(nameof(Keyboard), Keyboard.Default, BindingMode.OneWay);

    /// <summary>
    /// 入力文字数バインディングプロパティ
    /// </summary>
    public static readonly BindableProperty MaxLengthProperty = ExBindableProperty.Create<EntryView, int>(nameof(MaxLength), 16/** 仕様から **/, BindingMode.OneWay);

    #endregion バインディングプロパティ

    #region イベント

    /// <summary>
    /// 完了通知イベント
    /// </summary>
    public event EventHandler Submitted;

    #endregion イベント

    #region プロパティ

    /// <summary>
    /// テキスト
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        // Setting Text from code or a binding pushes the value into the inner input through the
        // XAML binding, and typing flows back out because the property is two-way.
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// プレースホルダー
    /// </summary>
    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    /// <summary>
    /// リターンキーのタイプ
    /// </summary>
    public ReturnType ReturnType
    {
        get => (ReturnType)GetValue(ReturnTypeProperty);
        set => SetValue(ReturnTypeProperty, value);
    }

    /// <summary>
    /// キーボード
    /// </summary>
    public Keyboard Keyboard
    {
        get => (Keyboard)GetValue(KeyboardProperty);
        set => SetValue(KeyboardProperty, value);
    }

    /// <summary>
    /// 入力文字数
    /// </summary>
    public int MaxLength
    {
        // MaxLength defaults to 16 when nothing sets it.
        get => (int)GetValue(MaxLengthProperty);
        set => SetValue(MaxLengthProperty, value);
    }

    #endregion プロパティ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EntryView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// フォーカス
    /// </summary>
    /// <remarks>入力欄にフォーカスも行う</remarks>
    public void Focus()
    {
        base.Focus();
        // The base call alone focuses only the wrapper; this second call passes focus on to
        // TextInput, where typing happens.
        TextInput.Focus();
    }

    /// <summary>
    /// フォーカスアウト
    /// </summary>
    /// <remarks>入力欄のフォーカスも行う</remarks>
    public void Unfocus()
    {
        base.Unfocus();
        // Both the wrapper and TextInput drop focus, so no focus is left behind in the inner
        // input.
        TextInput.Unfocus();
    }

    /// <summary>
    /// 完了通知
    /// </summary>
    /// <param name="sender">呼び出し元</param>
    /// <param name="e">引数</param>
    private void TextInput_Completed(object sender, EventArgs e)
    {
        // Raised with this component as sender rather than the inner input, so subscribers see the
        // EntryView; nothing happens when no handler is attached.
        Submitted?.Invoke(this, e);
    }
}
