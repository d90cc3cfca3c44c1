using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Debugs;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

/// <summary>
/// 基底となるタブ用ページ
/// </summary>
public class BaseTabbedPage : ExTabbedPage
{
  /// <summary>
  /// デバッガー
  /// </summary>
  protected KzemiDebugger Debugger;

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public BaseTabbedPage()
  {
    // One debugger instance is taken per page, keyed by this page.
    Debugger = KzemiDebugger.Get(this);
  }

  /// <summary>
  /// 再開
  /// </summary>
  protected override void OnResume()
  {
    // 基本クラスの処理を実行
    base.OnResume();
  }

  /// <summary>
  /// スリープ
  /// </summary>
  protected override void OnSleep()
  {
    // 基本クラスの処理を実行
    base.OnSleep();
  }
}
