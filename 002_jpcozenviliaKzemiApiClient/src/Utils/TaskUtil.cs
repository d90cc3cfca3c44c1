using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// タスクについてのユーティリティです。
    /// </summary>
    public static class TaskUtil
    {
        /// <summary>
        /// 全タスクを一括で並列実行する非同期関数です。
        /// </summary>
        /// <param name="tasks">結果を得たいタスク群</param>
        public static async Task ParallelAsync(IEnumerable<Task> tasks)
        {
            // These methods do not start tasks; they only wait on tasks the caller has already
            // created. WhenAll completes once every task finishes. If any task faulted, await
            // rethrows the first exception, and the rest stay in the returned Task's
            // AggregateException. An empty sequence completes at once.
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <param name="tasks">処理したいタスクをまとめた配列</param>
        public static async Task ParallelAsync(params Task[] tasks)
        {
            // A null task element makes WhenAll throw ArgumentException.
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// (同一型の)全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T">評価する型</typeparam>
        /// <param name="tasks">タスク群</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<List<T>> ParallelAsync<T>(IEnumerable<Task<T>> tasks)
        {
            // The sequence is enumerated only once, into a list that both WhenAll and the loop
            // below use, so a lazy query that creates tasks produces each task only once.
            var taskList = new List<Task<T>>(tasks);
            await Task.WhenAll(taskList);

            var results = new List<T>();
            foreach (var task in taskList)
            {
                // Every task has completed by now, so Result does not block. Results keep the
                // input order, not the order in which tasks finished.
                results.Add(task.Result);
            }

            return results;
        }

        /// <summary>
        /// (同一型の)全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T">処理したいタスクの型です。</typeparam>
        /// <param name="tasks">処理したいタスクをまとめた配列</param>
        /// <returns>処理したタスクの結果が入った配列</returns>
        public static async Task<T[]> ParallelAsync<T>(params Task<T>[] tasks)
        {
            await Task.WhenAll(tasks);

            var results = new T[tasks.Length];
            for (int i = 0; i < tasks.Length; i++)
            {
                // results[i] lines up with tasks[i], whichever task finished first.
                results[i] = tasks[i].Result;
            }

            return results;
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2>> ParallelAsync<T1, T2>(Task<T1> t1, Task<T2> t2)
        {
            // Waiting on all of the tasks before reading any Result means one faulted task throws
            // here. Nothing blocks on a task that has not finished yet.
            await Task.WhenAll(new Task[] { t1, t2 });
            // Result does not block after WhenAll. The tuple slots match the argument order.
            return new Tuple<T1, T2>(t1.Result, t2.Result);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3>> ParallelAsync<T1, T2, T3>(Task<T1> t1, Task<T2> t2, Task<T3> t3)
        {
            await Task.WhenAll(new Task[] { t1, t2, t3 });
            return new Tuple<T1, T2, T3>(t1.Result, t2.Result, t3.Result);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4>> ParallelAsync<T1, T2, T3, T4>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4)
        {
            await Task.WhenAll(new Task[] { t1, t2, t3, t4 });
            return new Tuple<T1, T2, T3, T4>(t1.Result, t2.Result, t3.Result, t4.Result);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5>> ParallelAsync<T1, T2, T3, T4, T5>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5)
        {
            await Task.WhenAll(new Task[] { t1, t2, t3, t4, t5 });
            return new Tuple<T1, T2, T3, T4, T5>(t1.Result, t2.Result, t3.Result, t4.Result, t5.Result);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <typeparam name="T6">t6の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t6">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5, T6>> ParallelAsync<T1, T2, T3, T4, T5, T6>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5, Task<T6> t6)
        {
            await Task.WhenAll(new Task[] { t1, t2, t3, t4, t5, t6 });
            return new Tuple<T1, T2, T3, T4, T5, T6>(t1.Result, t2.Result, t3.Result, t4.Result, t5.Result, t6.Result);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <typeparam name="T6">t6の型</typeparam>
        /// <typeparam name="T7">t7の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t6">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t7">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5, T6, T7>> ParallelAsync<T1, T2, T3, T4, T5, T6, T7>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5, Task<T6> t6, Task<T7> t7)
        {
            await Task.WhenAll(new Task[] { t1, t2, t3, t4, t5, t6, t7 });
            return new Tuple<T1, T2, T3, T4, T5, T6, T7>(t1.Result, t2.Result, t3.Result, t4.Result, t5.Result, t6.Result, t7.Result);
        }

        /// <summary>
        /// 全タスクを一括で並列実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <typeparam name="T6">t6の型</typeparam>
        /// <typeparam name="T7">t7の型</typeparam>
        /// <typeparam name="T8">t8の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t6">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t7">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t8">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5, T6, T7, Tuple<T8>>> ParallelAsync<T1, T2, T3, T4, T5, T6, T7, T8>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5, Task<T6> t6, Task<T7> t7, Task<T8> t8)
        {
            await Task.WhenAll(new Task[] { t1, t2, t3, t4, t5, t6, t7, t8 });
            return new Tuple<T1, T2, T3, T4, T5, T6, T7, Tuple<T8>>(t1.Result, t2.Result, t3.Result, t4.Result, t5.Result, t6.Result, t7.Result, new Tuple<T8>(t8.Result));
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期関数です。
        /// </summary>
        /// <param name="tasks">実行するタスク群</param>
        public static async Task SerialAsync(IEnumerable<Task> tasks)
        {
            // Tasks are awaited one at a time in sequence order. The first faulted task stops the
            // loop, and tasks after it are never awaited, so their exceptions go unobserved here.
            // Tasks that are already running keep running regardless.
            foreach (var task in tasks)
            {
                // タスクが完了するまで待機
                await task;
            }
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <param name="tasks">処理したいタスクをまとめた配列</param>
        public static async Task SerialAsync(params Task[] tasks)
        {
            // Same ordering rule: the first failure ends the loop and later tasks are not awaited.
            for (var i = 0; i < tasks.Length; i++)
            {
                // タスクが完了するまで待機
                await tasks[i];
            }
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期関数です。
        /// </summary>
        /// <typeparam name="T">戻り値の型</typeparam>
        /// <param name="tasks">結果を得たいタスク群</param>
        public static async Task<List<T>> SerialAsync<T>(IEnumerable<Task<T>> tasks)
        {
            var result = new List<T>();

            // The sequence is enumerated only once, so a lazy query that creates each task as it
            // goes does run them one after another.
            foreach (var task in tasks)
            {
                // タスクが完了するまで待機した結果を追加
                result.Add(await task);
            }

            return result;
        }

        /// <summary>
        /// (同一型の)全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T">タスクの型です。</typeparam>
        /// <param name="tasks">処理したいタスクをまとめた配列</param>
        /// <returns>処理したタスクの結果が入った配列</returns>
        public static async Task<T[]> SerialAsync<T>(params Task<T>[] tasks)
        {
            var results = new T[tasks.Length];

            for (var i = 0; i < tasks.Length; i++)
            {
                // タスクが完了するまで待機した結果を設定
                results[i] = await tasks[i];
            }

            return results;
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2>> SerialAsync<T1, T2>(Task<T1> t1, Task<T2> t2)
        {
            // If t1 faults, t2 is never awaited here. Unlike WhenAll, only t1's exception reaches
            // the caller.
            var result1 = await t1;
            var result2 = await t2;
            return new Tuple<T1, T2>(result1, result2);
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3>> SerialAsync<T1, T2, T3>(Task<T1> t1, Task<T2> t2, Task<T3> t3)
        {
            // Awaited strictly in argument order. The first fault stops the method and later tasks
            // are not observed.
            var result1 = await t1;
            var result2 = await t2;
            var result3 = await t3;
            return new Tuple<T1, T2, T3>(result1, result2, result3);
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4>> SerialAsync<T1, T2, T3, T4>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4)
        {
            // Same rule as above: the order of awaits is t1 to t4, and the method stops at the
            // first fault.
            var result1 = await t1;
            var result2 = await t2;
            var result3 = await t3;
            var result4 = await t4;
            return new Tuple<T1, T2, T3, T4>(result1, result2, result3, result4);
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5>> SerialAsync<T1, T2, T3, T4, T5>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5)
        {
            var result1 = await t1;
            var result2 = await t2;
            var result3 = await t3;
            var result4 = await t4;
            var result5 = await t5;
            return new Tuple<T1, T2, T3, T4, T5>(result1, result2, result3, result4, result5);
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <typeparam name="T6">t6の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t6">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5, T6>> SerialAsync<T1, T2, T3, T4, T5, T6>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5, Task<T6> t6)
        {
            var result1 = await t1;
            var result2 = await t2;
            var result3 = await t3;
            var result4 = await t4;
            var result5 = await t5;
            var result6 = await t6;
            return new Tuple<T1, T2, T3, T4, T5, T6>(result1, result2, result3, result4, result5, result6);
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <typeparam name="T6">t6の型</typeparam>
        /// <typeparam name="T7">t7の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t6">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t7">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5, T6, T7>> SerialAsync<T1, T2, T3, T4, T5, T6, T7>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5, Task<T6> t6, Task<T7> t7)
        {
            var result1 = await t1;
            var result2 = await t2;
            var result3 = await t3;
            var result4 = await t4;
            var result5 = await t5;
            var result6 = await t6;
            var result7 = await t7;
            return new Tuple<T1, T2, T3, T4, T5, T6, T7>(result1, result2, result3, result4, result5, result6, result7);
        }

        /// <summary>
        /// 全タスクを一括でシリアル実行する非同期メソッドです。
        /// </summary>
        /// <typeparam name="T1">t1の型</typeparam>
        /// <typeparam name="T2">t2の型</typeparam>
        /// <typeparam name="T3">t3の型</typeparam>
        /// <typeparam name="T4">t4の型</typeparam>
        /// <typeparam name="T5">t5の型</typeparam>
        /// <typeparam name="T6">t6の型</typeparam>
        /// <typeparam name="T7">t7の型</typeparam>
        /// <typeparam name="T8">t8の型</typeparam>
        /// <param name="t1">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t2">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t3">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t4">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t5">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t6">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t7">返却するタスクのリストに追加するためのタスクです。</param>
        /// <param name="t8">返却するタスクのリストに追加するためのタスクです。</param>
        /// <returns>評価した結果のタスクの結果のリスト</returns>
        public static async Task<Tuple<T1, T2, T3, T4, T5, T6, T7, Tuple<T8>>> SerialAsync<T1, T2, T3, T4, T5, T6, T7, T8>(Task<T1> t1, Task<T2> t2, Task<T3> t3, Task<T4> t4, Task<T5> t5, Task<T6> t6, Task<T7> t7, Task<T8> t8)
        {
            var result1 = await t1;
            var result2 = await t2;
            var result3 = await t3;
            var result4 = await t4;
            var result5 = await t5;
            var result6 = await t6;
            var result7 = await t7;
            var result8 = await t8;
            return new Tuple<T1, T2, T3, T4, T5, T6, T7, Tuple<T8>>(result1, result2, result3, result4, result5, result6, result7, new Tuple<T8>(result8));
        }
    }
}
