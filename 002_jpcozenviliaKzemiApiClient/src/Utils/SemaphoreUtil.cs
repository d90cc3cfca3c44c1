/*
 * Keeps a process-wide table of SemaphoreSlim instances keyed by string, so separate callers can
 * block on, or take turns under, the same named semaphore. Every Wait and WaitAsync overload
 * funnels into one worker that looks up or creates the key's semaphore under a single guard
 * semaphore and then waits with the given timeout and token, turning an expired timeout into
 * TimeoutException. Release gives slots back to a key that already exists. The InvokeSequentially
 * family wraps a delegate between a wait and a release, by default on a one-slot semaphore. It
 * rethrows failures as AppException, but returns quietly, or returns a default value, when the
 * caller's own token cancelled the work, which DetectTaskCanceledException works out by looking
 * inside wrapper exceptions.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using System.Diagnostics;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// Semaphoreユーティリティ
    /// </summary>
    public static class SemaphoreUtil
    {
        // Semaphore管理用のセマフォ
        private static readonly SemaphoreSlim manageSemaphore = new(1, 1);
        // Semaphoreの格納用
        private static readonly IDictionary<string, SemaphoreSlim> semaphoreList = new Dictionary<string, SemaphoreSlim>();

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Wait(string key, int initialCount = 0, int maxCount = 1) => Wait(key, TimeSpan.Zero, CancellationToken.None, initialCount, maxCount);

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Wait(string key, TimeSpan timeout, int initialCount = 0, int maxCount = 1) => Wait(key, timeout, CancellationToken.None, initialCount, maxCount);

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Wait(string key, CancellationToken token, int initialCount = 0, int maxCount = 1) => Wait(key, TimeSpan.Zero, token, initialCount, maxCount);

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static void Wait(string key, TimeSpan timeout, CancellationToken token, int initialCount = 0, int maxCount = 1)
        {
            // A null or empty key is rejected before any semaphore is created, so the table never
            // holds an entry for an empty key.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            // The semaphore is fetched inside the guarded block but waited on outside it, so a
            // long wait on one key never stops other callers from looking up or releasing their
            // own keys.
            SemaphoreSlim semaphore;
            // The guard is taken inside try so that finally always gives it back, even when
            // creating the SemaphoreSlim throws ArgumentOutOfRangeException, e.g. for initialCount
            // 2 with maxCount 1, or for a maxCount of 0.
            try
            {
                // Semaphore取得共通ロック
                manageSemaphore.Wait();
                // initialCount and maxCount matter only on the call that creates the key; later
                // calls get the existing semaphore whatever counts they pass. Entries are never
                // removed, so the table grows by one entry per distinct key.
                if (semaphoreList.ContainsKey(key))
                {
                    semaphore = semaphoreList[key];
                }
                else
                {
                    // With this method's defaults (0, 1) a new semaphore starts with no free slot,
                    // so its first waiter blocks until some caller runs Release for the same key.
                    // The InvokeSequentially methods pass (1, 1) instead, so their first caller
                    // gets in at once.
                    semaphore = new SemaphoreSlim(initialCount, maxCount);
                    semaphoreList.Add(key, semaphore);
                }
            }
            finally
            {
                // Freed before the real wait, so the guard is held only for the lookup or
                // insertion and never while a caller is blocked.
                manageSemaphore.Release();
            }
            // A default token compares equal to CancellationToken.None, so an unset token and None
            // both take the token-free branch further down.
            if (token != CancellationToken.None)
            {
                // Only a positive timeout sets a limit; TimeSpan.Zero, which the shorter overloads
                // pass, and any negative value both lead to a wait with no time limit.
                if (timeout > TimeSpan.Zero)
                {
                    // Wait(TimeSpan, CancellationToken) returns false when the timeout expires and
                    // throws OperationCanceledException when the token is cancelled. A timeout is
                    // reported to the caller as TimeoutException.
                    if (!semaphore.Wait(timeout, token))
                    {
                        throw new TimeoutException();
                    }
                    return;
                }
                // No time limit; if the token is already cancelled or is cancelled while waiting,
                // OperationCanceledException propagates and no slot is taken, even when a slot was
                // free.
                semaphore.Wait(token);
                return;
            }
            // The same rule without a token: a positive timeout bounds the wait, anything else
            // waits indefinitely.
            if (timeout > TimeSpan.Zero)
            {
                // On timeout this returns false, and this method then throws TimeoutException.
                if (!semaphore.Wait(timeout))
                {
                    throw new TimeoutException();
                }
                return;
            }
            // Blocks the calling thread until a slot is free, which for a key created with count 0
            // means until another caller runs Release on it.
            semaphore.Wait();
            return;
        }

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、非同期的に進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static async Task WaitAsync(string key, int initialCount = 0, int maxCount = 1) => await WaitAsync(key, TimeSpan.Zero, CancellationToken.None, initialCount, maxCount);

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、非同期的に進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static async Task WaitAsync(string key, TimeSpan timeout, int initialCount = 0, int maxCount = 1) => await WaitAsync(key, timeout, CancellationToken.None, initialCount, maxCount);

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、非同期的に進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static async Task WaitAsync(string key, CancellationToken token, int initialCount = 0, int maxCount = 1) => await WaitAsync(key, TimeSpan.Zero, token, initialCount, maxCount);

        /// <summary>
        /// 指定されたキーによりSemaphoreを保持し、非同期的に進入スレッドをブロックします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static async Task WaitAsync(string key, TimeSpan timeout, CancellationToken token, int initialCount = 0, int maxCount = 1)
        {
            // Same validation and key lookup as the synchronous Wait; only the final wait is
            // asynchronous.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            SemaphoreSlim semaphore;
            // The guard is still taken with the blocking Wait, so an async caller can block its
            // thread briefly while another caller holds the guard for a lookup or a release.
            try
            {
                // Semaphore取得共通ロック
                manageSemaphore.Wait();
                if (semaphoreList.ContainsKey(key))
                {
                    semaphore = semaphoreList[key];
                }
                else
                {
                    // As in Wait, the defaults here create a semaphore with no free slot until
                    // someone releases the key.
                    semaphore = new SemaphoreSlim(initialCount, maxCount);
                    semaphoreList.Add(key, semaphore);
                }
            }
            finally
            {
                manageSemaphore.Release();
            }
            // Branch choice matches Wait: the token is used unless it equals
            // CancellationToken.None, and only a positive timeout limits the wait.
            if (token != CancellationToken.None)
            {
                if (timeout > TimeSpan.Zero)
                {
                    // ConfigureAwait(false) does not resume on the captured context; the caller's
                    // own await decides where it continues. A timeout is reported as
                    // TimeoutException here as well.
                    if (!await semaphore.WaitAsync(timeout, token).ConfigureAwait(false))
                    {
                        throw new TimeoutException();
                    }
                    return;
                }
                // The returned task completes once a slot is free; if the token is cancelled
                // first, the await throws an OperationCanceledException-derived exception and no
                // slot is held.
                await semaphore.WaitAsync(token).ConfigureAwait(false);
                return;
            }
            if (timeout > TimeSpan.Zero)
            {
                // WaitAsync returns false when the timeout passes first; this becomes
                // TimeoutException, so async callers see the same exception as the synchronous
                // path.
                if (!await semaphore.WaitAsync(timeout).ConfigureAwait(false))
                {
                    throw new TimeoutException();
                }
                return;
            }
            // No usable token and no positive timeout: completes only when a slot is or becomes
            // free.
            await semaphore.WaitAsync().ConfigureAwait(false);
            return;
        }

        /// <summary>
        /// 指定されたキーに該当するSemaphoreを開放し、1個のスレッドを入るようにします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Release(string key)
        {
            // Same empty-key rule as Wait, so both sides agree on which keys are valid.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            // Holding the guard here keeps the lookup from running at the same time as another
            // caller inserting a new key into the table.
            try
            {
                // Semaphore取得共通ロック
                manageSemaphore.Wait();

                // A key that no Wait call has created yet is ignored rather than created, so
                // releasing an unknown key does nothing and raises nothing.
                if (!string.IsNullOrEmpty(key) && semaphoreList.ContainsKey(key))
                {
                    // SemaphoreSlim.Release throws SemaphoreFullException when the count would
                    // pass the maxCount the key was created with, e.g. a second Release on a (1,
                    // 1) semaphore that nobody holds; finally still frees the guard.
                    semaphoreList[key].Release();
                }
            }
            finally
            {
                manageSemaphore.Release();
            }
        }

        /// <summary>
        /// 指定されたキーに該当するSemaphoreを開放し、指定した数のスレッド分入るようにします。
        /// </summary>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="releaseCount">Semaphoreを開放するスレッド数</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Release(string key, int releaseCount)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            try
            {
                // Semaphore取得共通ロック
                manageSemaphore.Wait();

                // Unknown keys are skipped here too, as in the single-slot Release.
                if (!string.IsNullOrEmpty(key) && semaphoreList.ContainsKey(key))
                {
                    // Adds releaseCount slots at once. SemaphoreSlim rejects a count below 1 with
                    // ArgumentOutOfRangeException and one that would go past maxCount with
                    // SemaphoreFullException, e.g. releaseCount 3 on a key created with maxCount 2
                    // whose count is 0.
                    semaphoreList[key].Release(releaseCount);
                }
            }
            finally
            {
                manageSemaphore.Release();
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <param name="token">CancellationToken</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException"></exception>
        public static void InvokeSequentially(string key, Action action, CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, AppExceptionType? type = default(AppExceptionType?))
        {
            // Set only after Wait returns normally, so finally gives back only a slot this call
            // really holds; a wait that timed out, was cancelled or rejected the key must not
            // release a slot it never took.
            bool acquired = false;
            // Both branches pass timeout ?? TimeSpan.Zero, so an omitted timeout means an
            // unlimited wait. The token branch runs only for a token that is present and not
            // CancellationToken.None.
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    // With the default counts 1 and 1 the key's semaphore acts as a mutex, so
                    // calls sharing a key run one at a time, as long as the key was first created
                    // with those counts.
                    Wait(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount);
                    acquired = true;
                    // Checked again after the wait, so work cancelled while this call was queued
                    // never starts; the OperationCanceledException carries this token, so the
                    // catch below treats it as a quiet cancellation while finally still releases
                    // the slot.
                    token?.ThrowIfCancellationRequested();
                    // Any exception from the action flows to the catch blocks below, and the slot
                    // is released either way.
                    action();
                }
                else
                {
                    // Without a usable token, DetectTaskCanceledException never returns true, so
                    // every exception from here on, cancellation ones included, is wrapped as
                    // AppException.
                    Wait(key, timeout ?? TimeSpan.Zero, initialCount, maxCount);
                    acquired = true;
                    action();
                }
            }
            catch (AppException ex)
            {
                // An AppException that only wraps cancellation of the caller's token ends the call
                // quietly; any other AppException is rethrown as is, so it is not wrapped a second
                // time.
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                throw;
            }
            catch (Exception ex)
            {
                // Exceptions caused by the caller's token, such as OperationCanceledException from
                // the wait or from the check above, end the call without an error.
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                // Everything else is wrapped in AppException, including TimeoutException from Wait
                // and ArgumentNullException for an empty key; when type is null the enum's default
                // value is used.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    // Runs on every exit after a successful wait, including the quiet cancellation
                    // return.
                    Release(key);
                }
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="defaultValue">例外発生時に返却する値</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <param name="token">CancellationToken</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException"></exception>
        public static T InvokeSequentially<T>(string key, Func<T> action, T defaultValue = default(T), CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, AppExceptionType? type = default(AppExceptionType?))
        {
            // Same flow as the Action overload, but a quiet cancellation returns defaultValue,
            // which unless given is default(T), e.g. 0 for int or null for a reference type.
            bool acquired = false;
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    Wait(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount);
                    acquired = true;
                    token?.ThrowIfCancellationRequested();
                    // The result passes out through finally, so the slot is released before the
                    // caller receives the value.
                    return action();
                }
                // Reached when token is null or equals CancellationToken.None; the wait then
                // cannot be cancelled.
                Wait(key, timeout ?? TimeSpan.Zero, initialCount, maxCount);
                acquired = true;
                return action();
            }
            catch (AppException ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    // Cancellation through the caller's token yields defaultValue instead of an
                    // exception.
                    return defaultValue;
                }
                throw;
            }
            catch (Exception ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return defaultValue;
                }
                // Other failures, timeouts included, are wrapped the same way as in the Action
                // overload.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    // Released only if the wait succeeded, whether the action returned or threw.
                    Release(key);
                }
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <param name="token">CancellationToken</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        public static void InvokeSequentially(string key, Action<Stopwatch> action, CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, AppExceptionType? type = default(AppExceptionType?))
        {
            // Started before the wait, so the elapsed time the action reads includes time queued
            // on the semaphore, e.g. 200 ms of waiting plus 50 ms of work reads about 250 ms at
            // the end of the action.
            var stopWatch = Stopwatch.StartNew();
            bool acquired = false;
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    Wait(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount);
                    acquired = true;
                    token?.ThrowIfCancellationRequested();
                    // The null-conditional call skips a null action, so the call then only takes
                    // the slot and gives it back.
                    action?.Invoke(stopWatch);
                }
                else
                {
                    Wait(key, timeout ?? TimeSpan.Zero, initialCount, maxCount);
                    acquired = true;
                    // Same null-action rule in the token-free branch.
                    action?.Invoke(stopWatch);
                }

            }
            catch (AppException ex)
            {
                // Quiet return on cancellation through the caller's token; the stopwatch is still
                // stopped in finally.
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                throw;
            }
            catch (Exception ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                // Non-cancellation failures are wrapped as in the other overloads.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    Release(key);
                }
                // Stopped after the release, so an action that kept the Stopwatch sees it stopped
                // once this method has returned.
                stopWatch?.Stop();
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="defaultValue">例外発生時に返却する値</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <param name="token">CancellationToken</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        public static T InvokeSequentially<T>(string key, Func<Stopwatch, T> action, T defaultValue = default(T), CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, AppExceptionType? type = default(AppExceptionType?))
        {
            // Started before the wait, as in the Action<Stopwatch> overload, so queue time is part
            // of the elapsed time.
            var stopWatch = Stopwatch.StartNew();

            bool acquired = false;
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    Wait(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount);
                    acquired = true;
                    token?.ThrowIfCancellationRequested();
                    // Unlike the Action<Stopwatch> overload, the action is called directly, so a
                    // null action throws NullReferenceException, which is wrapped in AppException
                    // below.
                    return action(stopWatch);
                }
                Wait(key, timeout ?? TimeSpan.Zero, initialCount, maxCount);
                acquired = true;
                // Token-free path: returns the action's result after an uncancellable wait.
                return action(stopWatch);
            }
            catch (AppException ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    // Cancellation through the caller's token returns defaultValue.
                    return defaultValue;
                }
                throw;
            }
            catch (Exception ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return defaultValue;
                }
                // Other failures become AppException.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    Release(key);
                }
                // Stopped after the release, on every path out of the method.
                stopWatch?.Stop();
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="configureAwait">awaitの同期コンテキスト</param>
        /// <param name="useNewTask">アクションのTaskを新規に生成するかどうか</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException"></exception>
        public static async Task InvokeSequentiallyAsync(string key, Func<Task> action, CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, bool configureAwait = false, bool useNewTask = false, AppExceptionType? type = default(AppExceptionType?))
        {
            // Set once the async wait completes, so a wait that was cancelled or timed out never
            // releases a slot.
            bool acquired = false;
            try
            {

                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    // The wait inside WaitAsync does not resume on the captured context.
                    // configureAwait only affects the awaits in this method.
                    await WaitAsync(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount).ConfigureAwait(configureAwait);
                    acquired = true;
                    // Checked once more after the wait, so a call cancelled while queued does not
                    // start the action.
                    token?.ThrowIfCancellationRequested();

                    // useNewTask runs the action through Task.Run, so its synchronous part starts
                    // on a thread-pool thread instead of the calling thread.
                    if (useNewTask)
                    {
                        // Passing the token to Task.Run means that if it is cancelled before the
                        // delegate starts, the task ends cancelled without running the action, and
                        // that cancellation is matched below as a quiet one.
                        await Task.Run(async () => await action().ConfigureAwait(configureAwait), token.Value).ConfigureAwait(configureAwait);
                    }
                    else
                    {
                        // Otherwise the action starts on the current thread and runs synchronously
                        // up to its first incomplete await.
                        await action().ConfigureAwait(configureAwait);
                    }
                }
                else
                {
                    // Token-free branch: the wait is unlimited unless a positive timeout is given,
                    // and it cannot be cancelled.
                    await WaitAsync(key, timeout ?? TimeSpan.Zero, initialCount, maxCount).ConfigureAwait(configureAwait);
                    acquired = true;

                    if (useNewTask)
                    {
                        // Task.Run gets no token here, so once queued the action always runs.
                        await Task.Run(async () => await action().ConfigureAwait(configureAwait)).ConfigureAwait(configureAwait);
                    }
                    else
                    {
                        await action().ConfigureAwait(configureAwait);
                    }
                }
            }
            catch (AppException ex)
            {
                // An AppException wrapping cancellation of the caller's token ends the call
                // quietly; others are rethrown unchanged.
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                throw;
            }
            catch (Exception ex)
            {
                // Cancellation raised through the caller's token, whether from the wait, the
                // check, Task.Run or the action itself, completes the task without an error.
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                // Other failures, including TimeoutException from WaitAsync, are wrapped as
                // AppException.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    // Release is synchronous and can block briefly on the guard, even though this
                    // method is async.
                    Release(key);
                }
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="defaultValue">例外発生時に返却する値</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="configureAwait">awaitの同期コンテキスト</param>
        /// <param name="useNewTask">アクションのTaskを新規に生成するかどうか</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException"></exception>
        public static async Task<T> InvokeSequentiallyAsync<T>(string key, Func<Task<T>> action, T defaultValue = default(T), CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, bool configureAwait = false, bool useNewTask = false, AppExceptionType? type = default(AppExceptionType?))
        {
            // Same flow as the non-generic async overload, returning the action's result, or
            // defaultValue when the work was cancelled through the caller's token.
            bool acquired = false;
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    await WaitAsync(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount).ConfigureAwait(configureAwait);
                    acquired = true;
                    // Stops a call that was cancelled while it was queued before the action
                    // starts.
                    token?.ThrowIfCancellationRequested();
                    if (useNewTask)
                    {
                        // With the token, Task.Run can end cancelled before the action runs, which
                        // leads to defaultValue through the catch blocks.
                        return await Task.Run(async () => await action().ConfigureAwait(configureAwait), token.Value).ConfigureAwait(configureAwait);
                    }
                    return await action().ConfigureAwait(configureAwait);
                }
                // Reached when token is null or equals CancellationToken.None.
                await WaitAsync(key, timeout ?? TimeSpan.Zero, initialCount, maxCount).ConfigureAwait(configureAwait);
                acquired = true;
                if (useNewTask)
                {
                    // No token goes to Task.Run here, so a queued action always runs.
                    return await Task.Run(async () => await action().ConfigureAwait(configureAwait)).ConfigureAwait(configureAwait);
                }
                return await action().ConfigureAwait(configureAwait);
            }
            catch (AppException ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    // Cancellation through the caller's token returns defaultValue.
                    return defaultValue;
                }
                throw;
            }
            catch (Exception ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return defaultValue;
                }
                // Any other failure is wrapped in AppException.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    // Frees the slot only if the wait completed, after the result is ready.
                    Release(key);
                }
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="configureAwait">awaitの同期コンテキスト</param>
        /// <param name="useNewTask">アクションのTaskを新規に生成するかどうか</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException"></exception>
        public static async Task InvokeSequentiallyAsync(string key, Func<Stopwatch, Task> action, CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, bool configureAwait = false, bool useNewTask = false, AppExceptionType? type = default(AppExceptionType?))
        {
            // Started before the wait, so the elapsed time seen by the action includes time queued
            // on the semaphore and any delay before Task.Run starts it.
            Stopwatch stopWatch = Stopwatch.StartNew();
            bool acquired = false;
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    await WaitAsync(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount).ConfigureAwait(configureAwait);
                    acquired = true;
                    token?.ThrowIfCancellationRequested();

                    if (useNewTask)
                    {
                        // The same Stopwatch instance is passed whether or not Task.Run is used.
                        await Task.Run(async () => await action(stopWatch).ConfigureAwait(configureAwait), token.Value).ConfigureAwait(configureAwait);
                    }
                    else
                    {
                        await action(stopWatch).ConfigureAwait(configureAwait);
                    }
                }
                else
                {
                    await WaitAsync(key, timeout ?? TimeSpan.Zero, initialCount, maxCount).ConfigureAwait(configureAwait);
                    acquired = true;

                    if (useNewTask)
                    {
                        await Task.Run(async () => await action(stopWatch).ConfigureAwait(configureAwait)).ConfigureAwait(configureAwait);
                    }
                    else
                    {
                        await action(stopWatch).ConfigureAwait(configureAwait);
                    }
                }
            }
            catch (AppException ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                throw;
            }
            catch (Exception ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return;
                }
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    Release(key);
                }
                // Stopped only after the awaited action has finished and the slot has been
                // released.
                stopWatch?.Stop();
            }
        }

        /// <summary>
        /// 指定されたキーに対して、呼び出し毎に逐次実行可能にします。
        /// </summary>
        /// <param name="action">実現する動作</param>
        /// <param name="defaultValue">例外発生時に返却する値</param>
        /// <param name="initialCount">Semaphoreを初期化する際の、同時に入るスレッド数。</param>
        /// <param name="key">Semaphoreを特定するキー</param>
        /// <param name="maxCount">Semaphoreを初期化する際の、同時に入れるスレッド数の上限。</param>
        /// <param name="timeout">待機時間</param>
        /// <param name="type">例外発生時にスローする例外の種類を指定</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="configureAwait">awaitの同期コンテキスト</param>
        /// <param name="useNewTask">アクションのTaskを新規に生成するかどうか</param>
        /// <exception cref="AppException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException"></exception>
        public static async Task<T> InvokeSequentiallyAsync<T>(string key, Func<Stopwatch, Task<T>> action, T defaultValue = default(T), CancellationToken? token = default(CancellationToken?), TimeSpan? timeout = default(TimeSpan?), int initialCount = 1, int maxCount = 1, bool configureAwait = false, bool useNewTask = false, AppExceptionType? type = default(AppExceptionType?))
        {
            // Started before the wait, as in the other Stopwatch overloads.
            Stopwatch stopWatch = Stopwatch.StartNew();
            bool acquired = false;
            try
            {
                // Semaphore確保
                if (token != null && token != CancellationToken.None)
                {
                    await WaitAsync(key, timeout ?? TimeSpan.Zero, token.Value, initialCount, maxCount).ConfigureAwait(configureAwait);
                    acquired = true;
                    token?.ThrowIfCancellationRequested();
                    if (useNewTask)
                    {
                        // The token given to Task.Run can cancel the action before it starts,
                        // which returns defaultValue through the catch blocks.
                        return await Task.Run(async () => await action(stopWatch).ConfigureAwait(configureAwait), token.Value).ConfigureAwait(configureAwait);
                    }
                    return await action(stopWatch).ConfigureAwait(configureAwait);
                }
                await WaitAsync(key, timeout ?? TimeSpan.Zero, initialCount, maxCount).ConfigureAwait(configureAwait);
                acquired = true;
                if (useNewTask)
                {
                    return await Task.Run(async () => await action(stopWatch).ConfigureAwait(configureAwait)).ConfigureAwait(configureAwait);
                }
                // Token-free path: the result is returned after an uncancellable wait.
                return await action(stopWatch).ConfigureAwait(configureAwait);
            }
            catch (AppException ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return defaultValue;
                }
                throw;
            }
            catch (Exception ex)
            {
                if (DetectTaskCanceledException(ex, token))
                {
                    return defaultValue;
                }
                // Non-cancellation failures become AppException.
                throw new AppException(ex, type.GetValueOrDefault(), null, "none");
            }
            finally
            {
                // Semaphore解放
                if (acquired)
                {
                    Release(key);
                }
                // Stopped on every exit, after any release.
                stopWatch?.Stop();
            }
        }

        /// <summary>
        /// 例外がCancelによるものかを判別
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool DetectTaskCanceledException(Exception exception, CancellationToken? token)
        {
            // An AggregateException, as thrown by Task.Wait or Task.Result, counts as cancellation
            // if any inner exception does, checked recursively; e.g. a TimeoutException plus a
            // matching OperationCanceledException gives true.
            if (exception is AggregateException aggregateException)
            {
                if (aggregateException.InnerExceptions?.Count > 0)
                {
                    foreach (var innerExp in aggregateException.InnerExceptions)
                    {
                        if (DetectTaskCanceledException(innerExp, token))
                        {
                            return true;
                        }
                    }
                }
            }
            // A TaskCanceledException counts only if its token equals the caller's; a null token
            // or CancellationToken.None never matches, so without a caller token nothing counts as
            // cancellation.
            if (exception is System.Threading.Tasks.TaskCanceledException taskCanceledExp)
            {
                if (token != null && token != CancellationToken.None && taskCanceledExp.CancellationToken == token.Value)
                {
                    return true;
                }
            }
            // The same token comparison for OperationCanceledException, which
            // TaskCanceledException derives from; cancellation raised through some other token
            // returns false.
            if (exception is OperationCanceledException opCanceledExp)
            {
                if (token != null && token != CancellationToken.None && opCanceledExp.CancellationToken == token.Value)
                {
                    return true;
                }
            }
            // AppException is unwrapped one level per call, so cancellation inside several nested
            // AppExceptions is still found; a null InnerException matches none of the type tests
            // and gives false.
            if (exception is AppException appExp)
            {
                return DetectTaskCanceledException(appExp.InnerException, token);
            }
            // Any other exception, or a cancellation tied to a different token, does not count as
            // a cancellation of this call.
            return false;
        }
    }
}
