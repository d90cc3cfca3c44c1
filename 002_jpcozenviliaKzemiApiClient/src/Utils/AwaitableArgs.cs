using System;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// async、 awaitの制御を行なうためのユーティリティクラス
    /// 引数を保持しない場合
    /// </summary>
    /// <typeparam name="TResult">処理の結果</typeparam>
    public class AwaitableArgs<TResult> : IDisposable
    {
        private TaskCompletionSource<TResult> tcs;

        protected bool IsDisposed { get; private set; }

        /// <summary>
        /// async、awaitで制御するTask
        /// </summary>
        public Task<TResult> Task => tcs?.Task;

        /// <summary>
        /// Reads as default while the task is pending, faulted or cancelled, so a default value
        /// cannot be told apart from a real default result.
        /// </summary>
        public TResult Result
        {
            get
            {
                if (!(tcs?.Task?.IsCompletedSuccessfully ?? false))
                {
                    return default(TResult);
                }

                return tcs.Task.Result;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AwaitableArgs()
        {
            this.tcs = new TaskCompletionSource<TResult>();
        }

        /// <summary>
        /// 成功時の結果をセットする
        /// </summary>
        public void SetResult(TResult result)
        {
            // Try* calls make a second completion a no-op, so only the first of SetResult,
            // SetException or Cancel takes effect.
            tcs?.TrySetResult(result);
        }

        /// <summary>
        /// 失敗時の結果をセットする
        /// </summary>
        public void SetException(Exception exception)
        {
            tcs?.TrySetException(exception);
        }

        /// <summary>
        /// キャンセルした場合の操作
        /// </summary>
        public void Cancel()
        {
            tcs?.TrySetCanceled();
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    // Disposing cancels any awaiter still pending; a task that already completed
                    // keeps its result.
                    tcs?.TrySetCanceled();
                }

                IsDisposed = true;
            }
        }

        /// <summary>
        /// IDisposable実装
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// async、 awaitの制御を行なうためのユーティリティクラス
    /// 引数を保持する場合
    /// </summary>
    /// <typeparam name="TArg">処理に渡す引数</typeparam>
    /// <typeparam name="TResult">処理の結果</typeparam>
    public class AwaitableArgs<TArg, TResult> : AwaitableArgs<TResult>
    {
        /// <summary>
        /// 処理中引数を保持する
        /// </summary>
        public TArg Arg { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="arg">処理に渡す引数</param>
        public AwaitableArgs(TArg arg)
            : base()
        {
            this.Arg = arg;
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Clearing the argument drops the reference held for the duration of the operation;
            // Arg reads as default after Dispose.
            if (disposing)
            {
                // 後始末
                this.Arg = default(TArg);
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// async、 awaitの制御を行なうためのユーティリティクラス
    /// 引数を保持する場合
    /// </summary>
    /// <typeparam name="TArg1">処理に渡す引数1</typeparam>
    /// <typeparam name="TArg2">処理に渡す引数2</typeparam>
    /// <typeparam name="TResult">処理の結果</typeparam>
    public class AwaitableArgs<TArg1, TArg2, TResult> : AwaitableArgs<TResult>
    {
        /// <summary>
        /// 処理中引数1を保持する
        /// </summary>
        public TArg1 Arg1 { get; private set; }

        /// <summary>
        /// 処理中引数2を保持する
        /// </summary>
        public TArg2 Arg2 { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="arg1">処理に渡す引数1</param>
        /// <param name="arg2">処理に渡す引数2</param>
        public AwaitableArgs(TArg1 arg1, TArg2 arg2)
            : base()
        {
            this.Arg1 = arg1;
            this.Arg2 = arg2;
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both arguments are cleared before the base cancels the pending task.
            if (disposing)
            {
                // 後始末
                this.Arg1 = default(TArg1);
                this.Arg2 = default(TArg2);
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// async、 awaitの制御を行なうためのユーティリティクラス
    /// 引数を保持する場合
    /// </summary>
    /// <typeparam name="TArg1">処理に渡す引数1</typeparam>
    /// <typeparam name="TArg2">処理に渡す引数2</typeparam>
    /// <typeparam name="TArg3">処理に渡す引数3</typeparam>
    /// <typeparam name="TResult">処理の結果</typeparam>
    public class AwaitableArgs<TArg1, TArg2, TArg3, TResult> : AwaitableArgs<TResult>
    {
        /// <summary>
        /// 処理中引数1を保持する
        /// </summary>
        public TArg1 Arg1 { get; private set; }

        /// <summary>
        /// 処理中引数2を保持する
        /// </summary>
        public TArg2 Arg2 { get; private set; }

        /// <summary>
        /// 処理中引数3を保持する
        /// </summary>
        public TArg3 Arg3 { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="arg1">処理に渡す引数1</param>
        /// <param name="arg2">処理に渡す引数2</param>
        /// <param name="arg3">処理に渡す引数3</param>
        public AwaitableArgs(TArg1 arg1, TArg2 arg2, TArg3 arg3)
            : base()
        {
            this.Arg1 = arg1;
            this.Arg2 = arg2;
            this.Arg3 = arg3;
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // All three arguments are cleared before the base cancels the pending task.
            if (disposing)
            {
                // 後始末
                this.Arg1 = default(TArg1);
                this.Arg2 = default(TArg2);
                this.Arg3 = default(TArg3);
            }

            base.Dispose(disposing);
        }
    }
}
