/*
 * Drives loading and saving of server data across store objects and clears their local data. Each
 * load and save entry point runs on the thread pool while holding one shared SemaphoreSlim, so
 * only one such pass runs at a time and later calls wait. Content stores run their own LoadAsync
 * or SaveAsync. Bundle stores are driven in numbered rounds: they supply request bundles,
 * ExecBundleRequestAsync sends them, and the stores receive them back. The parallel variants merge
 * all stores' bundles per round into one send, while the sequential variants finish each target
 * before starting the next.
 */
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles;
using jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.Bundles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Models.DataManagers
{
    /// <summary>
    /// DataManager用ローダ
    /// </summary>
    public static class DataManagerLoader
    {
        /// <summary>
        /// 会員情報が存在しない場合のAPIエラーコード
        /// </summary>
        private const string MEMBER_INFO_NOT_FOUND_ERROR_CODE = "SE03-6001-0056";

        private static readonly KzemiDebugger Debugger = KzemiDebugger.Get(typeof(DataManagerLoader));

        /// <summary>
        /// ロック用セマフォ
        /// </summary>
        private static readonly SemaphoreSlim lockSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// ServerDataの並列読み込みを行います。
        /// </summary>
        public static async Task LoadParallel(params IDataLoadable[] targets)
        {
            // Task.Run moves the whole pass off the caller's thread; exceptions from inside
            // propagate to the awaiting caller.
            await Task.Run(async () =>
            {
                try
                {
                    await lockSemaphore.WaitAsync();
                    int bundleRequestMaxLength = 0;
                    List<IContentLoadable> contentStore = new List<IContentLoadable>();
                    List<IBundleLoadable> bundleStoreList = new List<IBundleLoadable>();
                    foreach (IDataLoadable dataStore in targets)
                    {
                        // A target implementing both the content and bundle interfaces is handled
                        // as content only, and one implementing neither is skipped.
                        if (dataStore is IContentLoadable)
                        {
                            // Contentの場合は直接Callback
                            contentStore.Add(dataStore as IContentLoadable);
                        }
                        else if (dataStore is IBundleLoadable)
                        {
                            // Bundleの疎通に必要な回数を保持しておく
                            bundleStoreList.Add(dataStore as IBundleLoadable);
                            // The round count is the largest LoadCount among bundle stores: with
                            // LoadCount 2 and 3 the loop runs rounds 0, 1 and 2.
                            bundleRequestMaxLength = Math.Max(bundleRequestMaxLength, (dataStore as IBundleLoadable).LoadCount);
                        }
                    }
                    if (contentStore.Count > 0)
                    {
                        // 並列で発砲して待つ
                        List<Task<bool>> tasks = new List<Task<bool>>();
                        foreach (IContentLoadable tmpStore in contentStore)
                        {
                            tasks.Add(tmpStore.LoadAsync());
                        }
                        // All content loads run concurrently and finish before any bundle round
                        // begins. Their bool results are ignored, and if any task faults, WhenAll
                        // rethrows and the bundle rounds are skipped.
                        await Task.WhenAll(tasks).ConfigureAwait(false);
                    }
                    // With no bundle stores, or only stores whose count is 0 or less, no rounds
                    // run.
                    if (bundleRequestMaxLength > 0)
                    {
                        // バンドルリクエストを並列実行
                        List<IBundleLoadable> canceledStore = new List<IBundleLoadable>();
                        List<IRequestBundle> requestBundleList = new List<IRequestBundle>();
                        Dictionary<IBundleLoadable, List<IRequestBundle>> requestBundleByLoaderMap = new Dictionary<IBundleLoadable, List<IRequestBundle>>();
                        // Every store not yet cancelled is asked for every round up to the
                        // maximum, so a store with LoadCount 2 is still called with i = 2 and must
                        // return null or an empty list there.
                        for (int i = 0; i < bundleRequestMaxLength; i++)
                        {
                            // Both collections can be reused because the previous round's send and
                            // responses are fully awaited before the clear.
                            requestBundleList.Clear();
                            requestBundleByLoaderMap.Clear();
                            foreach (IBundleLoadable bundleStore in bundleStoreList)
                            {
                                if (canceledStore.Contains(bundleStore)) continue;
                                var requestBundle = await bundleStore.GetLoadRequests(i).ConfigureAwait(false);
                                // Null and empty request lists are skipped, so a store with
                                // nothing for this round gets no SetLoadResponses call.
                                if (requestBundle?.Count > 0)
                                {
                                    requestBundleList.AddRange(requestBundle);
                                    // Passing the same store twice in targets makes this Add throw
                                    // ArgumentException, ending the pass after the semaphore is
                                    // released.
                                    requestBundleByLoaderMap.Add(bundleStore, requestBundle);
                                }
                            }
                            if (requestBundleByLoaderMap.Count > 0)
                            {
                                // Bundles from all stores for this round go out in one call, and
                                // only after it completes is each store handed back its own list.
                                await ExecBundleRequestAsync(requestBundleList);
                                foreach (KeyValuePair<IBundleLoadable, List<IRequestBundle>> targetMap in requestBundleByLoaderMap)
                                {
                                    // A false result removes the store from all later rounds; the
                                    // other stores continue.
                                    if (await targetMap.Key.SetLoadResponses(i, targetMap.Value) == false)
                                    {
                                        // false=キャンセル要求を受けた際はそのBundleStoreへのリクエスト送信中止
                                        canceledStore.Add(targetMap.Key);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Released in finally so a failing store or request does not block every later
                    // load or save.
                    lockSemaphore.Release();
                }
            });
        }

        /// <summary>
        /// ServerDataの並列書き込みを行います。
        /// </summary>
        public static async Task SaveParallel(params IDataSaveable[] targets)
        {
            // Same round scheme as LoadParallel, using SaveCount, GetSaveRequests and
            // SetSaveResponses.
            await Task.Run(async () =>
            {
                try
                {
                    await lockSemaphore.WaitAsync();
                    int bundleRequestMaxLength = 0;
                    List<IContentSaveable> contentStore = new List<IContentSaveable>();
                    List<IBundleSaveable> bundleStoreList = new List<IBundleSaveable>();
                    foreach (IDataSaveable dataStore in targets)
                    {
                        if (dataStore is IContentSaveable)
                        {
                            // Contentの場合は直接Callback
                            contentStore.Add(dataStore as IContentSaveable);
                        }
                        else if (dataStore is IBundleSaveable)
                        {
                            bundleStoreList.Add(dataStore as IBundleSaveable);
                            // Rounds run up to the largest SaveCount, e.g. SaveCount 1 and 4 give
                            // rounds 0 through 3.
                            bundleRequestMaxLength = Math.Max(bundleRequestMaxLength, (dataStore as IBundleSaveable).SaveCount);
                        }
                    }
                    if (contentStore.Count > 0)
                    {
                        // 並列で発砲して待つ
                        List<Task<bool>> tasks = new List<Task<bool>>();
                        foreach (IContentSaveable tmpStore in contentStore)
                        {
                            tasks.Add(tmpStore.SaveAsync());
                        }
                        await Task.WhenAll(tasks).ConfigureAwait(false);
                    }
                    if (bundleRequestMaxLength > 0)
                    {
                        // バンドルリクエストを並列実行
                        List<IBundleSaveable> canceledStore = new List<IBundleSaveable>();
                        List<IRequestBundle> requestBundleList = new List<IRequestBundle>();
                        Dictionary<IBundleSaveable, List<IRequestBundle>> requestBundleByLoaderMap = new Dictionary<IBundleSaveable, List<IRequestBundle>>();
                        for (int i = 0; i < bundleRequestMaxLength; i++)
                        {
                            requestBundleList.Clear();
                            requestBundleByLoaderMap.Clear();
                            foreach (IBundleSaveable bundleStore in bundleStoreList)
                            {
                                if (canceledStore.Contains(bundleStore)) continue;
                                // Stores whose SaveCount is below the current round are still
                                // asked and must return null or an empty list.
                                var requestBundle = await bundleStore.GetSaveRequests(i).ConfigureAwait(false);
                                if (requestBundle?.Count > 0)
                                {
                                    requestBundleList.AddRange(requestBundle);
                                    requestBundleByLoaderMap.Add(bundleStore, requestBundle);
                                }
                            }
                            if (requestBundleByLoaderMap.Count > 0)
                            {
                                await ExecBundleRequestAsync(requestBundleList);
                                foreach (KeyValuePair<IBundleSaveable, List<IRequestBundle>> targetMap in requestBundleByLoaderMap)
                                {
                                    // A false result stops further rounds for this store only.
                                    if (await targetMap.Key.SetSaveResponses(i, targetMap.Value) == false)
                                    {
                                        // false=キャンセル要求を受けた際はそのBundleStoreへのリクエスト送信中止
                                        canceledStore.Add(targetMap.Key);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    lockSemaphore.Release();
                }
            });
        }

        /// <summary>
        /// ServerDataの逐次読み込みを行います。
        /// </summary>
        public static async Task LoadSequential(params IDataLoadable[] targets)
        {
            await Task.Run(async () =>
            {
                try
                {
                    await lockSemaphore.WaitAsync();
                    // Targets are processed in array order, and all of a bundle store's rounds
                    // finish before the next target starts.
                    foreach (IDataLoadable tmpStore in targets)
                    {
                        // Contentの場合は直接Callback
                        IContentLoadable contentStore = tmpStore as IContentLoadable;
                        if (contentStore != null)
                        {
                            await contentStore.LoadAsync();
                            continue;
                        }
                        // Bundleの場合は必要回数分リクエストする
                        IBundleLoadable bundleStore = tmpStore as IBundleLoadable;
                        if (bundleStore != null)
                        {
                            List<IBundleLoadable> canceledStore = new List<IBundleLoadable>();
                            // The bound is this store's own LoadCount, not a maximum across
                            // targets.
                            for (int i = 0; i < bundleStore.LoadCount; i++)
                            {
                                if (canceledStore.Contains(bundleStore)) continue;
                                // こちらではCallbackのかわりにBundleリストを返す
                                var requestBundleList = await bundleStore.GetLoadRequests(i).ConfigureAwait(false);
                                // Only null is skipped here; an empty list still goes to
                                // ExecBundleRequestAsync, which sends nothing for it, and then to
                                // SetLoadResponses.
                                if (requestBundleList == null) continue;
                                await ExecBundleRequestAsync(requestBundleList);
                                // A false result ends this store's rounds and moves on to the next
                                // target.
                                if (await bundleStore.SetLoadResponses(i, requestBundleList) == false)
                                {
                                    // false=キャンセル要求を受けた際はそのBundleStoreへのリクエスト送信中止
                                    break;
                                }
                            }
                            continue;
                        }
                    }
                }
                finally
                {
                    lockSemaphore.Release();
                }
            });
        }

        /// <summary>
        /// ServerDataの逐次書き込みを行います。
        /// </summary>
        public static async Task SaveSequential(params IDataSaveable[] targets)
        {
            await Task.Run(async () =>
            {
                try
                {
                    await lockSemaphore.WaitAsync();
                    foreach (IDataSaveable tmpStore in targets)
                    {
                        // Contentの場合は直接Callback
                        IContentSaveable contentStore = tmpStore as IContentSaveable;
                        if (contentStore != null)
                        {
                            // Awaited one at a time, unlike SaveParallel, which starts all content
                            // saves together.
                            await contentStore.SaveAsync();
                            continue;
                        }
                        // Bundleの場合は必要回数分リクエストする
                        IBundleSaveable bundleStore = tmpStore as IBundleSaveable;
                        if (bundleStore != null)
                        {
                            List<IBundleSaveable> canceledStore = new List<IBundleSaveable>();
                            for (int i = 0; i < bundleStore.SaveCount; i++)
                            {
                                if (canceledStore.Contains(bundleStore)) continue;
                                // こちらではCallbackのかわりにBundleリストを返す
                                var requestBundle = await bundleStore.GetSaveRequests(i).ConfigureAwait(false);
                                // As in LoadSequential, an empty list is not skipped and still
                                // reaches SetSaveResponses.
                                if (requestBundle == null) continue;
                                await ExecBundleRequestAsync(requestBundle);
                                if (await bundleStore.SetSaveResponses(i, requestBundle) == false)
                                {
                                    // false=キャンセル要求を受けた際はそのBundleStoreへのリクエスト送信中止
                                    break;
                                }
                            }
                            continue;
                        }
                    }
                }
                finally
                {
                    lockSemaphore.Release();
                }
            });
        }

        /// <summary>
        /// 指定されたIDataManagerから、データを削除します。
        /// </summary>
        public static void Clear(params IDataManager[] targets)
        {
            // Runs synchronously on the caller's thread without the semaphore, so it can
            // interleave with a running load or save.
            foreach (IDataManager tmpStore in targets)
            {
                tmpStore.Clear();
            }
        }

        /// <summary>
        /// プロジェクト内にあるすべてのIDataManagerに対して、ローカルに保存されたデータの削除を指示します。
        /// </summary>
        public static void ClearAll()
        {
            // DataManagerはこのライブラリを参照するアセンブリ（アプリ側）にあるため、読み込み済みのそれらを探す
            var libraryName = typeof(IDataManager).Assembly.GetName().Name;
            // Only assemblies that are already loaded and list this library by name among their
            // references are searched; this library's own assembly does not reference itself and
            // so is not scanned.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where((a) => a.GetReferencedAssemblies().Any((r) => r.Name == libraryName));
            // GetInterfaces includes interfaces inherited through base types and other interfaces,
            // so indirect implementers of IDataManager are found too.
            var managerTypes = assemblies.SelectMany((a) => a.GetTypes()).Where((c) => c.GetInterfaces().Any((t) => t == typeof(IDataManager))).ToArray();
            foreach (Type type in managerTypes)
            {
                // Abstract types, which include interfaces deriving from IDataManager, are passed
                // over.
                if (type == null || type.IsAbstract) continue;
                // シングルトンの静的プロパティ「Instance」から取得する。持たない型は対象外
                PropertyInfo instancePropertyInfo = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
                if (instancePropertyInfo == null) continue;
                object managerInstance = instancePropertyInfo.GetValue(null);
                (managerInstance as IDataManager).Clear();
            }
        }

        /// <summary>
        /// API通信処理
        /// </summary>
        private static async Task ExecBundleRequestAsync(List<IRequestBundle> requestBundleList)
        {
            // Bae bundles are sent first and awaited, then CDN bundles; a bundle implementing
            // neither interface is sent by neither call.
            var baeRequestBundleList = requestBundleList
                .FindAll((bundle) => bundle is IBaeApiRequestBundle)
                .Cast<IBaeApiRequestBundle>()
                .ToList();
            // バンドルリクエストがある場合はAPI通信処理
            if (baeRequestBundleList?.Count > 0)
            {
                await ExecBaeApiBundleRequestAsync(baeRequestBundleList);
            }
            var cdnRequestBundleList = requestBundleList
                .FindAll((bundle) => bundle is ICdnLoadRequestBundle)
                .Cast<ICdnLoadRequestBundle>()
                .ToList();
            // バンドルリクエストがある場合はAPI通信処理
            if (cdnRequestBundleList?.Count > 0)
            {
                // Reached only after the Bae requests succeed, so an exception there leaves the
                // CDN bundles unsent.
                await KzemiApi.Cdn.RequestAsync(cdnRequestBundleList);
            }
        }

        /// <summary>
        /// Bae API通信処理（Recursion）
        /// </summary>
        private static async Task ExecBaeApiBundleRequestAsync(IEnumerable<IBaeApiRequestBundle> requests, int retryCount = 0, int maxRetryCount = 1)
        {
            try
            {
                // All Bae bundles of the batch go out in one call, and a retry resends the same
                // set.
                await KzemiApi.Bae.RequestAsync(requests);
            }
            catch (AppException appEx)
            {
                // Only an AppException whose NextOperation is update_session triggers a retry.
                // With the default maxRetryCount of 1, the first failure raises retryCount to 1,
                // the session is updated and the call repeats. If that also fails, 1 < 1 is false
                // and the exception is rethrown.
                if (retryCount < maxRetryCount && appEx.NextOperation == "update_session")
                {
                    retryCount++;
                    // セッションアップデート
                    await KzemiApi.Auth.UpdateSessionAsync();
                    // 再帰でリクエストを再送
                    await ExecBaeApiBundleRequestAsync(requests, retryCount, maxRetryCount);
                }
                else
                {
                    // throw; keeps the original stack trace, and exceptions other than
                    // AppException are not caught and propagate directly.
                    throw;
                }
            }
        }
    }
}
