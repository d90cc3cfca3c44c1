/*
 * Overlay listing an exam's questions as tappable icons. Instead of navigating itself, it raises
 * MoveRequested, CloseRequested or QuitRequested for its owner to handle. When ViewModel changes,
 * it sizes the icon list for three per row and at most four visible rows, scrolling past that.
 * Every handler does nothing once the component is disposed or disabled.
 */
using CommunityToolkit.Maui.Views;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using System.Runtime.CompilerServices;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class ExamProgressOverlay : BaseClickableComponent
{
    /// <summary>
    /// Carries the question whose icon was tapped to MoveRequested subscribers.
    /// </summary>
    public class MoveRequestedEventArgs : EventArgs
    {
        public ExamQuestionItem Question { get; private set; }
        public MoveRequestedEventArgs(ExamQuestionItem question)
        {
            Question = question;
        }
    }

    public event EventHandler<MoveRequestedEventArgs> MoveRequested;
    public event EventHandler CloseRequested;
    public event EventHandler QuitRequested;

    public static readonly BindableProperty ViewModelProperty
    = ExBindableProperty.Create<ExamProgressOverlay, ExamDataViewModel>(nameof(ViewModel), null, BindingMode.OneWay);

    public ExamDataViewModel ViewModel
    {
        get => (ExamDataViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // BindingContext (ViewModel) が変化したとき
        if (String.Equals(ViewModelProperty.PropertyName, propertyName))
        {
            // 問題アイコンの総数を取得、1列3列で表示を行う、最大4行
            var count = ViewModel?.Questions?.Count ?? 1;
            var rows = count / 3;
            if (count % 3 > 0)
                rows++;
            if (rows > 4)
                rows = 4;
            // タップ可能な矩形の幅は56 行間が12
            SelectItemsView.HeightRequest = 56 * rows + 12 * (rows - 1);
            // 4行を超えたらスクロールバーを表示
            SelectItemsView.VerticalScrollBarVisibility = (count > 12) ? ScrollBarVisibility.Always : ScrollBarVisibility.Never;
        }
    }


    public ExamProgressOverlay() => InitializeComponent();

    /// <summary>
    /// 問題番号から問題一覧へ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void QuestionRecord_Clicked(System.Object sender, System.EventArgs e)
    {
        // Taps are ignored unless the sender is an ExClickableContentView whose CommandParameter
        // is an ExamQuestionItem.
        if (!IsDisposed && IsEnabled && sender is ExClickableContentView clickableContentView)
            if (clickableContentView.CommandParameter is ExamQuestionItem question)
            {
                MoveRequested?.Invoke(this, new(question));
            }
    }

    private void CloseButton_Clicked(System.Object sender, System.EventArgs e)
    {
        // The original click EventArgs is passed on unchanged.
        if (!IsDisposed && IsEnabled)
            CloseRequested?.Invoke(this, e);
    }

    private void QuitButton_Clicked(System.Object sender, System.EventArgs e)
    {
        if (!IsDisposed && IsEnabled)
            QuitRequested?.Invoke(this, e);
    }
}
