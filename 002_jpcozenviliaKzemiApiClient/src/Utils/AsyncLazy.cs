/*
 * Holds an asynchronously produced value in a Lazy<Task<T>>, so the work only starts when Value is
 * first read, and once created the same Task is handed to every later await. The delegate
 * overloads start the delegate through Task.Factory.StartNew, and the Func<Task<T>> overloads
 * Unwrap the nested task so awaiting yields the inner result rather than a Task. The overload sets
 * differ only in the thread-safety option passed on to Lazy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// 非同期処理で生成された値を遅延保有する
    /// </summary>
    public class AsyncLazy<T> : Lazy<Task<T>>
    {
        public AsyncLazy(Task<T> value)
            : base(() => value)
        {
        }

        public AsyncLazy(Func<T> valueFactory)
            : base(() => Task.Factory.StartNew(valueFactory))
        {
        }

        public AsyncLazy(Func<Task<T>> valueFactory)
            : base(() => Task.Factory.StartNew(valueFactory).Unwrap())
        {
        }

        public AsyncLazy(Task<T> value, bool isThreadSafe)
            : base(() => value, isThreadSafe)
        {
        }

        public AsyncLazy(Func<T> valueFactory, bool isThreadSafe)
            : base(() => Task.Factory.StartNew(valueFactory), isThreadSafe)
        {
        }

        public AsyncLazy(Func<Task<T>> valueFactory, bool isThreadSafe)
            : base(() => Task.Factory.StartNew(valueFactory).Unwrap(), isThreadSafe)
        {
        }

        public AsyncLazy(Task<T> value, LazyThreadSafetyMode mode)
            : base(() => value, mode)
        {
        }

        public AsyncLazy(Func<T> valueFactory, LazyThreadSafetyMode mode)
            : base(() => Task.Factory.StartNew(valueFactory), mode)
        {
        }

        public AsyncLazy(Func<Task<T>> valueFactory, LazyThreadSafetyMode mode)
            : base(() => Task.Factory.StartNew(valueFactory).Unwrap(), mode)
        {
        }

        public TaskAwaiter<T> GetAwaiter()
        {
            // Lets callers await the instance itself; the first await reads Value and so triggers
            // the factory.
            return Value.GetAwaiter();
        }
    }
}
