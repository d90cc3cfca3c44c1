/*
 * Hosts question content in a web view and bridges it to the app in both directions.
 * LoadQuestionUrlAsync sets the web view's source and returns a task that the Navigated handler
 * completes or faults, so callers can await the page load. Messages from the page are parsed for a
 * string id and method. They are routed one at a time under a one-slot semaphore to
 * SubmitAnswerRequested or NextRequested, then answered by calling the page's receiveMessage
 * function with a JSON response carrying the same id. The protected ExecJs methods use that same
 * function to send requests from the app side.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests;
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Text.RegularExpressions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

/// <summary>
/// PrevState and CurrentState change only through ChangeState. ContentWebView has no setter or
/// initializer here, so it is null unless a derived class overrides it.
/// </summary>
public class BaseQuestionPage : BasePage
{
  /// <summary>
  /// コンテンツWebView
  /// </summary>
  protected virtual ExWebView ContentWebView { get; }

  /// <summary>
  /// 前の講座状態
  /// </summary>
  protected LessonState PrevState { get; set; } = LessonState.None;

  /// <summary>
  /// 講座状態
  /// </summary>
  protected LessonState CurrentState { get; set; } = LessonState.None;

  /// <summary>
  /// 開始中タスク
  /// </summary>
  private TaskCompletionSource<bool>? loadingTask = null;

  /// <summary>
  /// セマフォ
  /// </summary>
  private SemaphoreSlim semaphore = new(1, 1);

  /// <summary>
  /// 講座状態
  /// </summary>
  protected enum LessonState
  {
    /// <summary>
    /// なし
    /// </summary>
    None,

    /// <summary>
    /// 未ロード（Noneと同じ状態）
    /// </summary>
    NotLoad = None,

    /// <summary>
    /// 初期化済み（Noneと同じ状態）
    /// </summary>
    Inited = None,

    /// <summary>
    /// 練習
    /// </summary>
    Excercise,

    /// <summary>
    /// 解説
    /// </summary>
    Explanation,

    /// <summary>
    /// 採点中
    /// </summary>
    Calcurating,
  }

  /// <summary>
  /// Leaves ContentWebView unset, so a derived class's override must return a web view before
  /// OnResume or LoadQuestionUrlAsync runs.
  /// </summary>
  public BaseQuestionPage()
  {
    // 何も初期化しない
  }

  /// <summary>
  /// 再開時
  /// </summary>
  protected override void OnResume()
  {
    base.OnResume();
    // Handlers are attached here and not in the constructor, so navigation results and page
    // messages are handled only once IsInit is true.
    if (IsInit)
    {
      ContentWebView.Navigated += ContentWebView_Navigated;
      ContentWebView.MessageReceived += ContentWebView_MessageReceived;
    }
  }

  /// <summary>
  /// コンテンツのURLをロードする
  /// </summary>
  /// <param name="url"></param>
  protected Task LoadQuestionUrlAsync(string url)
  {
    // An empty string is rejected the same way as null, with ArgumentNullException.
    if (string.IsNullOrEmpty(url))
    {
      throw new ArgumentNullException(nameof(url));
    }

    // WebViewのソースを指定
    ContentWebView.Source = new UrlWebViewSource()
    {
      Url = url,
    };

    // 開始中タスクをキャンセル
    loadingTask?.TrySetCanceled();

    // ロード用のタスクを作成
    loadingTask = new TaskCompletionSource<bool>();

    // タスクを返却
    return loadingTask.Task;
  }

  /// <summary>
  /// ナビゲーション完了時
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void ContentWebView_Navigated(object? sender, WebNavigatedEventArgs e)
  {
    // 不正な場合は処理を抜ける
    if ((e is null) || (e.NavigationEvent != WebNavigationEvent.NewPage) || string.IsNullOrEmpty(e.Url) || (loadingTask is null))
    {
      // Only a completed new-page navigation with a URL settles a pending load. Back, forward or
      // refresh events, and any navigation arriving while no load is pending, are ignored.
      return;
    }

    // リクエストの状態を確認
    try
    {
      // Failure, Cancel and Timeout all fault the awaited task with an exception carrying the URL,
      // so the caller's await throws.
      switch (e.Result)
      {
        // 正常終了時
        case WebNavigationResult.Success:
          loadingTask?.TrySetResult(true);
          break;

        // 失敗時
        case WebNavigationResult.Failure:
          loadingTask?.TrySetException(new Exception("問題コンテンツのロードに失敗しました: " + e.Url));
          break;

        // キャンセル時
        case WebNavigationResult.Cancel:
          loadingTask?.TrySetException(new Exception("問題コンテンツのロードがキャンセルされました: " + e.Url));
          break;

        // タイムアウト時
        case WebNavigationResult.Timeout:
          loadingTask?.TrySetException(new Exception("問題コンテンツのロードがキャンセルされました: " + e.Url));
          break;
      }
    }
    finally
    {
      // 後始末
      loadingTask?.TrySetCanceled();
      // The TrySetCanceled above has an effect only when the result matched no case, because an
      // already finished task ignores it. Clearing the field keeps later navigations, such as
      // links inside the page, away from the finished task until the next LoadQuestionUrlAsync.
      loadingTask = null;
    }
  }

  /// <summary>
  /// 状態を変更
  /// </summary>
  /// <param name="state"></param>
  protected void ChangeState(LessonState state)
  {
    // Keeps one step of history: going to Excercise and then Explanation leaves PrevState as
    // Excercise and CurrentState as Explanation.
    PrevState = CurrentState;
    CurrentState = state;
  }

  /// <summary>
  /// 解答のリクエスト時
  /// </summary>
  public event EventHandler<QuestionSubmitAnswerEventArgs>? SubmitAnswerRequested;

  /// <summary>
  /// 次へのリクエスト時
  /// </summary>
  public event EventHandler<QuestionNextEventArgs>? NextRequested;

  /// <summary>
  /// 受信中かどうかを指定
  /// </summary>
  protected bool IsMessageReceivedRunning { get; private set; } = false;

  /// <summary>
  /// メッセージリクエスト受信時（同期処理のためasyncしない）
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void ContentWebView_MessageReceived(object? sender, ExWebView.MassageReceivedEventArgs e)
  {
    /// 呼ばせない場合
    if (IsMessageReceivedRunning)
    {
      // Messages arriving while an earlier one is handled, or within 400 ms after it, are dropped
      // rather than queued, and the page gets no reply.
      return;
    }

    // リクエストを受信中とする
    IsMessageReceivedRunning = true;

    // 要求をパース
    string requestJson = e.Message;
    // Both a string id and a method must be found. Otherwise the flag is cleared at once and the
    // message gets no reply.
    if (AnalyzeJsonString(requestJson, out var id, out var method))
    {
      // The handler returns before this work runs. The flag stays set until the dispatched work
      // finishes, which is what keeps messages from overlapping.
      Dispatcher.DispatchAsync(async () =>
      {
        try
        {
          // A method other than the two handled here gets no reply but still holds the flag
          // through the 400 ms delay.
          switch (method)
          {
            case "question.submitAnswer":
              {
                // 開始制御
                try
                {
                  // Only one handler runs at a time, so a submit and a next cannot interleave
                  // their subscribers and replies.
                  await semaphore.WaitAsync();

                  // 要求をパース
                  var request = JsonUtil.DeserializeObject<QuestionSubmitAnswerRequest>(requestJson, ignoreCase: true);
                  // Error codes drop the first two characters of ScreenId: ScreenId "XX12" gives
                  // "AE01-012-1101", and a null ScreenId gives "AE01-0000-1101".
                  if (request.Params is not null)
                  {
                    // 要求処理
                    var eventArgs = new QuestionSubmitAnswerEventArgs(request.Params);
                    // Subscribers run synchronously before the success reply is sent. An exception
                    // from any of them is caught below and reported with the 2100 code.
                    SubmitAnswerRequested?.Invoke(this, eventArgs);

                    // 成功した旨をJavaScriptで返却
                    await ExecJsSubmitAnswerCallback(id!);
                  }
                  else
                  {
                    // 失敗した旨をJavaScriptで返却
                    await ExecJsSubmitAnswerCallback(id!, errorCode: string.Format("AE01-0{0}-1101", ScreenId?[2..] ?? "000"));
                  }
                }
                catch (Exception exception)
                {
                  // ログ出力
                  AppCenterUtil.TrackError(exception);

                  // 失敗した旨をJavaScriptで返却
                  await ExecJsSubmitAnswerCallback(id!, errorCode: string.Format("AE01-0{0}-2100", ScreenId?[2..] ?? "000"));
                }
                finally
                {
                  // Released even after a caught exception, so the next message can proceed.
                  semaphore.Release();
                }
              }
              break;

            case "question.next":
              {
                // 開始制御
                try
                {
                  await semaphore.WaitAsync();

                  // 要求をパース
                  var request = JsonUtil.DeserializeObject<QuestionNextRequest>(requestJson, ignoreCase: true);
                  // A request without Params gets the 1102 code, which is next's counterpart to
                  // submit's 1101.
                  if (request.Params is not null)
                  {
                    // 要求処理
                    var eventArgs = new QuestionNextEventArgs(request.Params);
                    // As with submit, the reply reaches the page only after every NextRequested
                    // subscriber returns.
                    NextRequested?.Invoke(this, eventArgs);

                    // 成功した旨をJavaScriptで返却
                    await ExecJsNextCallback(id!);
                  }
                  else
                  {
                    // 失敗した旨をJavaScriptで返却
                    await ExecJsNextCallback(id!, errorCode: string.Format("AE01-0{0}-1102", ScreenId?[2..] ?? "000"));
                  }
                }
                catch (Exception exception)
                {
                  // ログ出力
                  AppCenterUtil.TrackError(exception);

                  // 失敗した旨をJavaScriptで返却
                  await ExecJsNextCallback(id!, errorCode: string.Format("AE01-0{0}-2100", ScreenId?[2..] ?? "000"));
                }
                finally
                {
                  semaphore.Release();
                }
              }
              break;
          }
        }
        finally
        {
          // WebViewを想定し、400ms待機して、再度呼出可とする
          await Task.Delay(400);

          // リクエストの受信中を解除する
          IsMessageReceivedRunning = false;
        }
      });
    }
    else
    {
      // リクエストの受信中を解除する
      IsMessageReceivedRunning = false;
    }
  }


  /// <summary>
  /// JavaScriptからのリクエストされたJSON文字列から情報を取得する
  /// </summary>
  /// <param name="requestJson"></param>
  /// <returns></returns>
  private bool AnalyzeJsonString(string requestJson, out string? id, out string? method)
  {
    // IDとメソッド名を取得
    if (AnalyzeJsonString(requestJson, "id", out id) && AnalyzeJsonString(requestJson, "method", out method))
    {
      // The method lookup runs only after the id lookup succeeds, because && short-circuits.
      return true;
    }
    else
    {
      // On failure both outputs are reset to null, even when the id alone was found.
      id = null;
      method = null;
      return false;
    }
  }

  /// <summary>
  /// JavaScriptからのリクエストされたJSON文字列から情報を取得する
  /// </summary>
  /// <param name="requestJson"></param>
  /// <returns></returns>
  private bool AnalyzeJsonString(string requestJson, string propertyName, out string? value)
  {
    // リクエストJSON文字列が設定されていなければ処理を抜ける
    if (string.IsNullOrEmpty(requestJson) || string.IsNullOrEmpty(propertyName))
    {
      value = null;
      return false;
    }

    // For "method" the pattern is "method"\s*:\s*"([^"]+)", which matches only a non-empty string
    // value: {"id":"3","method":"question.next"} yields "question.next". A numeric value such as
    // "id":3 does not match, and the first occurrence anywhere in the text wins, including inside
    // nested objects.
    var pattern = @$"""{propertyName}""\s*:\s*""([^""]+)""";
    var match = Regex.Match(requestJson, pattern);
    if ((match.Success) && (match is not null))
    {
      // Group 1 is the captured value. The pattern's + already makes it non-empty, so the
      // emptiness check below is a second guard.
      if (match.Groups?.Count > 1)
      {
        value = match.Groups[1].Value;
        if (!string.IsNullOrEmpty(value))
        {
          return true;
        }
      }
    }

    // ここまで来たなら取得に失敗したとして、nullを返却
    value = null;
    return false;
  }

  /// <summary>
  /// アンサー取得JavaScriptを実行
  /// </summary>
  protected async Task<AppAnswerGetResponse?> ExecJsAppAnswerGet()
  {
    // JSON文字列へ変換
    var requestJson = JsonUtil.SerializeObject(new AppAnswerGetRequest());

    // JavaScriptを実行
    var json = await ExecJsReceiveMessage(requestJson);

    // オブジェクトへ変換して返却
    return JsonUtil.DeserializeObject<AppAnswerGetResponse>(json, ignoreCase: true);
  }

  /// <summary>
  /// 再開JavaScriptを実行
  /// </summary>
  protected async Task<AppResumeResponse?> ExecJsAppResume()
  {
    // JSON文字列へ変換
    var requestJson = JsonUtil.SerializeObject(new AppResumeRequest());

    // JavaScriptを実行
    var json = await ExecJsReceiveMessage(requestJson);

    // オブジェクトへ変換して返却
    return JsonUtil.DeserializeObject<AppResumeResponse>(json, ignoreCase: true);
  }

  /// <summary>
  /// スリープJavaScriptを実行
  /// </summary>
  protected async Task<AppSleepResponse?> ExecJsAppSleep()
  {
    // JSON文字列へ変換
    var requestJson = JsonUtil.SerializeObject(new AppSleepRequest());

    // JavaScriptを実行
    var json = await ExecJsReceiveMessage(requestJson);

    // オブジェクトへ変換して返却
    return JsonUtil.DeserializeObject<AppSleepResponse>(json, ignoreCase: true);
  }

  /// <summary>
  /// 解答のコールバックJavaScriptを実行
  /// </summary>
  private async Task ExecJsSubmitAnswerCallback(string id, string? errorCode = null, int errorType = -1, Dictionary<string, string>? errorData = null)
  {
    // 結果データを作成
    var response = new QuestionSubmitAnswerResponse()
    {
      Id = id,
    };

    // エラーが発生したかどうかで変える
    if (string.IsNullOrEmpty(errorCode))
    {
      // Success is reported as ExecResult "1" with no Error. Failure sets Error instead, with Code
      // taken from errorType (-1 unless given) and the error code text as Message.
      response.Result = new JSInterfaceResponseExecResult()
      {
        ExecResult = "1",
      };
    }
    else
    {
      response.Error = new JSInterfaceResponseBaseError()
      {
        Code = errorType,
        Message = errorCode,
      };

      // Data is attached only when supplied, and the handlers in this class never pass it.
      if (errorData is not null)
      {
        response.Error.Data = errorData;
      }
    }

    // JSON文字列へ変換
    var responseJson = JsonUtil.SerializeObject(response);

    // リクエストを結果を通知
    await ExecJsReceiveMessage(responseJson);
  }

  /// <summary>
  /// 次へJavaScriptを実行
  /// </summary>
  private async Task ExecJsNextCallback(string id, string? errorCode = null, int errorType = -1, Dictionary<string, string>? errorData = null)
  {
    // 結果データを作成
    var response = new QuestionNextResponse()
    {
      Id = id,
    };

    // エラーが発生したかどうかで変える
    if (string.IsNullOrEmpty(errorCode))
    {
      // Builds the same success or error shape as the submit callback, but as a
      // QuestionNextResponse.
      response.Result = new JSInterfaceResponseExecResult()
      {
        ExecResult = "1",
      };
    }
    else
    {
      response.Error = new JSInterfaceResponseBaseError()
      {
        Code = errorType,
        Message = errorCode,
      };

      if (errorData is not null)
      {
        response.Error.Data = errorData;
      }
    }

    // JSON文字列へ変換
    var responseJson = JsonUtil.SerializeObject(response);

    // リクエストを結果を通知
    await ExecJsReceiveMessage(responseJson);
  }

  /// <summary>
  /// “JavaScriptインターフェース_仕様.xlsx”で定義されている手続きを実行
  /// </summary>
  protected async Task<string?> ExecJsReceiveMessage(string arg)
  {
    // JavaScript の文字列リテラルとして安全に埋め込む
    var escapedArg = arg?.Replace(@"\", @"\\").Replace("'", @"\'");
    // Backslashes are doubled before quotes are escaped, so the backslashes added for quotes are
    // not doubled again: a'b\c becomes a\'b\\c inside the single-quoted call. A null arg
    // interpolates as empty, giving receiveMessage('').
    var responseJson = await ContentWebView.EvaluateJavaScriptAsync($"receiveMessage('{escapedArg}')");
    // Regex.Unescape turns backslash sequences such as \" back into plain characters before
    // callers deserialize the text. A null result is returned unchanged.
    if (responseJson is not null)
    {
      // JavaScript 側でエスケープされているので除去する
      responseJson = Regex.Unescape(responseJson);
    }
    return responseJson;
  }

  // "Dispose(bool disposing)" メソッド中のマネージド リソースを解放
  protected override void Dispose(bool disposing)
  {
    // The IsDisposed check stops a second Dispose from repeating the cleanup, while base.Dispose
    // still runs every time.
    if (!IsDisposed)
    {
      if (disposing)
      {
        // 開始中タスクをキャンセル
        loadingTask?.TrySetCanceled();
        // Canceling lets a caller still awaiting LoadQuestionUrlAsync end with a canceled task
        // instead of waiting for a navigation that will no longer be handled.
        loadingTask = null;
      }
    }
    base.Dispose(disposing);
  }
}
