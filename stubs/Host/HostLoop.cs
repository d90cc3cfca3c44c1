// Android プラットフォームの代役 (stubs/Host): UI スレッドのルーパー (Looper / Handler) の代わり。
// 1 本の UI スレッドで Dispatch / DispatchDelayed / タイマー / await の続きを順に実行し、
// 画面を出す前に「アプリが落ち着いた」(処理待ちも通信中もない) ことを判定する。
using System.Collections.Concurrent;
using System.Diagnostics;

using Microsoft.Maui.Dispatching;

namespace jp.co.zenvilia.JukenKisoApp.Host;

/// <summary>
/// ホストの UI ループ (ディスパッチャー兼 SynchronizationContext)
/// </summary>
public sealed class HostLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    //==============================================================================
    #region 定数

    /// <summary>
    /// この時間以内の遅延実行は「処理中」として待つ
    /// </summary>
    private static readonly TimeSpan ShortDelay = TimeSpan.FromSeconds(2);

    /// <summary>
    /// async void が終わらないままでも、この間なにも動かなければ落ち着いたとみなす
    /// </summary>
    private static readonly TimeSpan OperationQuiet = TimeSpan.FromSeconds(5);

    #endregion 定数

    //==============================================================================
    #region インスタンス変数

    private readonly BlockingCollection<(Action Action, bool Counted)> queue = new();

    /// <summary>
    /// 待ち行列にある (または間もなく入る) 処理の数
    /// </summary>
    private int busy;

    /// <summary>
    /// 実行中の async void の数
    /// </summary>
    private int operations;

    /// <summary>
    /// 最後に処理した時刻
    /// </summary>
    private long lastActivity = Stopwatch.GetTimestamp();

    /// <summary>
    /// UI スレッド
    /// </summary>
    public Thread Thread { get; }

    /// <summary>
    /// UI スレッドで捕まえた例外の通知先 (Android ならアプリが落ちる)
    /// </summary>
    public Action<Exception> UnhandledException { get; set; }

    #endregion インスタンス変数

    /// <summary>
    /// コンストラクタ (UI スレッドを起動する)
    /// </summary>
    public HostLoop()
    {
        // Unlike Android, where the looper runs on the process's main thread, the UI thread here
        // is a separate background thread that the constructor starts, so the creating thread is
        // not the UI thread and this thread does not keep the process alive.
        Thread = new Thread(Run) { IsBackground = true, Name = "HostUI" };
        Thread.Start();
        HttpWatch.Start();
    }

    private void Run()
    {
        SetSynchronizationContext(this);
        foreach (var (action, counted) in queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // The exception is handed on and the loop goes on to the next queued action, so
                // the UI thread keeps running here.
                UnhandledException?.Invoke(ex);
            }
            finally
            {
                if (counted)
                {
                    Interlocked.Decrement(ref busy);
                    Interlocked.Exchange(ref lastActivity, Stopwatch.GetTimestamp());
                }
            }
        }
    }

    //==============================================================================
    #region 投入

    /// <summary>
    /// UI スレッドに処理を積む (background: タイマーの刻みなど、待たずに済むもの)
    /// </summary>
    public void Enqueue(Action action, bool background = false)
    {
        if (!background)
        {
            Interlocked.Increment(ref busy);
        }
        queue.Add((action, !background));
    }

    /// <summary>
    /// UI スレッドで実行して結果を待つ
    /// </summary>
    public T Invoke<T>(Func<T> func)
    {
        if (Thread.CurrentThread == Thread)
        {
            return func();
        }
        var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(() =>
        {
            try { tcs.SetResult(func()); }
            catch (Exception ex) { tcs.SetException(ex); }
        });
        return tcs.Task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// アプリが落ち着くまで待つ: 処理待ちも通信中もなく quiet の間なにも動かないか、
    /// 入力待ち (isWaitingInput) になるまで。最長 max。
    /// </summary>
    public void WaitIdle(TimeSpan quiet, TimeSpan max, Func<bool> isWaitingInput)
    {
        var start = Stopwatch.GetTimestamp();
        while (Stopwatch.GetElapsedTime(start) < max)
        {
            // 入力待ちの間、その入力を待つ処理 (async void) は終わらないので、処理中でも戻る
            if (isWaitingInput())
            {
                return;
            }
            // async void が残っていても (前の画面の返答待ちなど終わらないものもある)、長く何も動かなければ落ち着いたとみなす
            var quietFor = Stopwatch.GetElapsedTime(Interlocked.Read(ref lastActivity));
            if (Volatile.Read(ref busy) == 0 && HttpWatch.InFlight == 0
                && (quietFor >= quiet && Volatile.Read(ref operations) == 0 || quietFor >= OperationQuiet))
            {
                return;
            }
            Thread.Sleep(10);
        }
    }

    #endregion 投入

    //==============================================================================
    #region SynchronizationContext

    /// <inheritdoc/>
    public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

    /// <inheritdoc/>
    public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return true; });

    /// <inheritdoc/>
    public override SynchronizationContext CreateCopy() => this;

    /// <summary>
    /// async void (イベントハンドラーなど) の開始: 終わるまで「処理中」とする (途中でスレッドプールに移っても)
    /// </summary>
    public override void OperationStarted() => Interlocked.Increment(ref operations);

    /// <summary>
    /// async void の終了
    /// </summary>
    public override void OperationCompleted()
    {
        // 起動し直す前のアプリの分 (ResetOperations で数えなくなったもの) は数えない
        if (Interlocked.Decrement(ref operations) < 0)
        {
            Interlocked.Increment(ref operations);
        }
        Interlocked.Exchange(ref lastActivity, Stopwatch.GetTimestamp());
    }

    /// <summary>
    /// 実行中の async void を数えなくする (アプリを起動し直すとき: 前のアプリの処理はもう終わらない)
    /// </summary>
    public void ResetOperations() => Interlocked.Exchange(ref operations, 0);

    #endregion SynchronizationContext

    //==============================================================================
    #region IDispatcher / IDispatcherProvider

    /// <inheritdoc/>
    public bool IsDispatchRequired => Thread.CurrentThread != Thread;

    /// <inheritdoc/>
    public bool Dispatch(Action action)
    {
        Enqueue(action);
        return true;
    }

    /// <inheritdoc/>
    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        bool counted = delay <= ShortDelay;
        if (counted)
        {
            Interlocked.Increment(ref busy);
        }
        Timer timer = null;
        timer = new Timer(_ =>
        {
            timer.Dispose();
            queue.Add((action, counted));
        }, null, delay, Timeout.InfiniteTimeSpan);
        return true;
    }

    /// <inheritdoc/>
    public IDispatcherTimer CreateTimer() => new HostTimer(this);

    /// <inheritdoc/>
    public IDispatcher GetForCurrentThread() => this;

    #endregion IDispatcher / IDispatcherProvider

    //==============================================================================
    #region インナークラス

    /// <summary>
    /// ディスパッチャータイマー (刻みは UI スレッドで実行、待ちの対象外)
    /// </summary>
    private sealed class HostTimer : IDispatcherTimer
    {
        private readonly HostLoop loop;
        private Timer timer;

        public HostTimer(HostLoop loop) => this.loop = loop;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            var period = IsRepeating ? Interval : Timeout.InfiniteTimeSpan;
            timer = new Timer(_ => loop.Enqueue(() =>
            {
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }, background: true), null, Interval, period);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>
    /// 通信中の HTTP 要求を数える (HttpClient の診断イベント)
    /// </summary>
    private sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private static int started;
        private static int inFlight;

        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 0)
            {
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
            }
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this);
            }
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref inFlight);
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref inFlight);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }

    #endregion インナークラス
}
