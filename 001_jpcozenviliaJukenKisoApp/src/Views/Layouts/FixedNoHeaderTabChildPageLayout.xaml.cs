using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts;

/// <summary>
/// ヘッダーなし固定タブ子ページレイアウト
/// </summary>
public partial class FixedNoHeaderTabChildPageLayout : NoHeaderPageLayout
{
  /// <summary>
  /// コンテンツ
  /// </summary>
  public new View Content
  {
    // Hides the base Content so that only the inner content area is swapped, keeping the grid and
    // its overlays.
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
  public FixedNoHeaderTabChildPageLayout()
  {
    InitializeComponent();
  }
}
