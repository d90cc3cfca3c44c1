/*
 * Overlay with a message and activity indicator that fades in with ShowAsync and out with
 * HideAsync, each fade taking 250 ms. A tap recognizer with an empty handler catches taps so they
 * do not reach controls behind it.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class LoadingOverlay : BaseComponent
{
    public const string DEFAULT_MESSAGE = "読み込み中...";

    public static readonly BindableProperty MessageProperty
        = ExBindableProperty.Create<LoadingOverlay, string>(nameof(Message), DEFAULT_MESSAGE);
    public string Message
    {
        get => (string)GetValue(MessageProperty);
        set => SetValue(MessageProperty, value);
    }

    public LoadingOverlay()
    {
        InitializeComponent();

        // 背後のタップを防止する
        var gesture = new TapGestureRecognizer();
        gesture.Tapped += OnTapped;
        GestureRecognizers.Add(gesture);
    }

    // 背後のタップを防止する
    private void OnTapped(object sender, EventArgs e)
    {
    }

    public async Task ShowAsync(string message = null)
    {
        // A null message falls back to DEFAULT_MESSAGE, so a previous call's text is not kept.
        Message = message ?? DEFAULT_MESSAGE;
        // アニメーション中に破棄されないため破棄前にアニメーションを停止
        this.CancelAnimations();

        IsVisible = true;
        Indicator.IsRunning = true;

        await this.FadeTo(1, 250, Easing.SinInOut);
    }

    public async Task HideAsync()
    {
        // If the overlay is already hidden, it skips the fade and only zeroes the opacity.
        if (!IsVisible)
        {
            // 非表示にされた時に破棄されていなくて文章が見えていない場合のため
            Opacity = 0;
            return;
        }
        this.CancelAnimations();

        await this.FadeTo(0, 250, Easing.SinInOut);

        IsVisible = false;
        // The indicator stops only after the fade ends, so it keeps turning while the overlay
        // fades out.
        Indicator.IsRunning = false;
    }
}
