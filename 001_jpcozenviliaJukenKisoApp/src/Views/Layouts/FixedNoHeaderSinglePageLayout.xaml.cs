using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts;

/// <summary>
/// ヘッダーなし固定単一ページレイアウト
/// </summary>
public partial class FixedNoHeaderSinglePageLayout : NoHeaderFullPageLayout
{
  /// <summary>
  /// コンテンツ
  /// </summary>
  public new View Content
  {
    // Hides the base Content, so setting Content through a base-type reference replaces the whole
    // grid instead of the content area.
    get => ContentArea.Content;
    set => ContentArea.Content = value;
  }

  /// <summary>
  /// フッター
  /// </summary>
  public View Footer
  {
    // The footer sits over the bottom of the content in the same grid cell, not below it.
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
  public FixedNoHeaderSinglePageLayout()
  {
    InitializeComponent();
  }
}
