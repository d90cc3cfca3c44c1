namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

/// <summary>
/// 呼出オプション
/// </summary>
public class TryInvokeOption
{
  /// <summary>
  /// なし（既定値のオプションを毎回生成）
  /// </summary>
  public static TryInvokeOption None => new TryInvokeOption(preventOtherInvoke: true);

  /// <summary>
  /// エラー時の呼出デリゲート
  /// </summary>
  /// <param name="exception"></param>
  /// <returns></returns>
  public delegate Task<bool> OnErrorDelegate(Exception exception);
  /// <summary>
  /// The Task&lt;bool&gt; result is left for the caller of these options to act on.
  /// </summary>
  public OnErrorDelegate? OnError { get; set; }

  /// <summary>
  /// 終了後の呼出デリゲート
  /// </summary>
  public delegate Task OnFinishDelegate();
  public OnFinishDelegate? OnFinish { get; set; }

  /// <summary>
  /// ダイアログクローズの呼出デリゲート
  /// </summary>
  /// <param name="exception"></param>
  /// <param name="accepted"></param>
  /// <returns></returns>
  public delegate Task<bool> OnDialogClosedDelegate(Exception exception, bool accepted = true);
  public OnDialogClosedDelegate? OnDialogClosed { get; set; }
  /// <summary>
  /// These setters can be changed after construction, including on the copy returned by None.
  /// </summary>
  public bool PreventOtherInvoke { get; set; }
  public bool CheckNetwork { get; set; }
  public bool IgnoreError { get; set; }
  public bool ShowLoading { get; set; }
  public string? LoadingMessage { get; set; }
  /// <summary>
  /// Not set by the constructor, so it stays 0 unless assigned.
  /// </summary>
  public int RetryCount { get; set; }

  /// <summary>
  /// 識別子（生成時刻のティック値）
  /// </summary>
  public string Id { get; private set; } = DateTime.Now.Ticks.ToString();

  /// <summary>
  /// 初期化
  /// </summary>
  /// <param name="preventOtherInvoke"></param>
  /// <param name="checkNetwork"></param>
  /// <param name="ignoreError"></param>
  /// <param name="showLoading"></param>
  /// <param name="loadingMessage"></param>
  /// <param name="onError"></param>
  /// <param name="onFinish"></param>
  /// <param name="onDialogClosed"></param>
  public TryInvokeOption(bool preventOtherInvoke = true, bool checkNetwork = false, bool ignoreError = false, bool showLoading = false, string? loadingMessage = null, OnErrorDelegate? onError = null, OnFinishDelegate? onFinish = null, OnDialogClosedDelegate? onDialogClosed = null)
  {
    // 各種デリゲートを設定
    OnError = onError;
    OnFinish = onFinish;
    // Each option object is built fresh from None, so changing one never affects another.
    OnDialogClosed = onDialogClosed;

    // 他のキータッチを禁止する
    PreventOtherInvoke = preventOtherInvoke;

    // ネットワークチェックを行う
    CheckNetwork = checkNetwork;

    // エラーを無視する
    IgnoreError = ignoreError;

    // ローディングを表示する
    ShowLoading = showLoading;

    // ローディングに表示するメッセージ
    LoadingMessage = loadingMessage;
  }
}
