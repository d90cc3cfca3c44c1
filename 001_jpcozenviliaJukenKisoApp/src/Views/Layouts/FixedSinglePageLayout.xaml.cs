using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts;

/// <summary>
/// 固定単一ページレイアウト
/// </summary>
public partial class FixedSinglePageLayout : FullPageLayout
{
  /// <summary>
  /// ヘッダー
  /// </summary>
  public View Header
  {
    // The header takes its natural height in the Auto row; content fills the rest.
    get => HeaderArea.Content;
    set => HeaderArea.Content = value;
  }

  /// <summary>
  /// コンテンツ
  /// </summary>
  public new View Content
  {
    // Hides the base Content; through a base-type reference, the whole layout would be replaced.
    get => ContentArea.Content;
    set => ContentArea.Content = value;
  }

  /// <summary>
  /// フッター
  /// </summary>
  public View Footer
  {
    // The footer overlaps the bottom of the content area in the same grid cell.
    get => FooterArea.Content;
    set => FooterArea.Content = value;
  }

  /// <summary>
  /// コンテンツに重ねる要素
  /// </summary>
  public IList<IView> ContentOverlay => ContentGrid.Children;

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public FixedSinglePageLayout()
  {
    InitializeComponent();
  }
}
