using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts;

/// <summary>
/// 固定タブ子ページレイアウト
/// </summary>
public partial class FixedTabChildPageLayout : HeaderPageLayout
{
  /// <summary>
  /// ヘッダー
  /// </summary>
  public View Header
  {
    // The header row is Auto, so its height follows the header view.
    get => HeaderArea.Content;
    set => HeaderArea.Content = value;
  }

  /// <summary>
  /// コンテンツ
  /// </summary>
  public new View Content
  {
    // Hides the base Content; only the content area in the second row is replaced.
    get => ContentArea.Content;
    set => ContentArea.Content = value;
  }

  /// <summary>
  /// コンテンツに重ねる要素
  /// </summary>
  public IList<IView> ContentOverlay => ContentGrid.Children;

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public FixedTabChildPageLayout()
  {
    InitializeComponent();
  }
}
