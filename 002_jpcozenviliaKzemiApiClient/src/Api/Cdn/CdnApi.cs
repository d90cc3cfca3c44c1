/*
 * Fetches CDN content by GET in two ways. One fetches a single URI and deserializes its JSON body
 * to TResult. The other starts one GET per bundle at once, waits for all of them, then passes each
 * successful body text to that bundle's SetResponse. Both send Preference.AdditionalUserAgent and
 * pass AppException through unchanged. They wrap any other failure as a Cdn AppException, with a
 * network-timeout message when AppExceptionHandler reports a timeout.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn;

using jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;
using jp.co.zenvilia.KzemiApiClient.Api.Cdn.Preferences;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// CdnAPIクライアント
/// </summary>
public class CdnApi
{
    /// <summary>
    /// プリファレンス
    /// </summary>
    public CdnApiPreference Preference { get; private set; } = new CdnApiPreference();

    /// <summary>
    /// Get要求
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="uri"></param>
    /// <returns></returns>
    public async Task<TResult> RequestAsync<TResult>(Uri uri)
    {
        try
        {
            var httpClient = HttpClientFactory.GetHttpClient(uri);

            var req = HttpRequestMessageFactory.CreateGetRequest(uri, null, Preference.AdditionalUserAgent);

            // ConfigureAwait(false) lets the continuation run without the caller's synchronization
            // context.
            var res = await httpClient.SendAsync(req, HttpCompletionOption.ResponseHeadersRead)
               .ConfigureAwait(false);

            // A non-success status throws before the body is read, carrying debug info built from
            // the response.
            if (!res.IsSuccessStatusCode)
            {
                throw new AppException(
                    AppExceptionType.Cdn,
                    "CE04-0001-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(res)
                );
            }

            return await res.GetContentJsonAsync<TResult>();
        }
        catch (AppException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Timeouts are checked first so they get the network message. Debug info is built from
            // the URI because no response may exist.
            if (AppExceptionHandler.IsTimeoutException(ex))
                throw new AppException(
                    "ネットワークエラー",
                    "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                    ex,
                    AppExceptionType.Cdn,
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(uri.AbsoluteUri));

            throw new AppException(
                ex,
                AppExceptionType.Cdn,
                "CE04-0001-2100",
                debugInfo: AppExceptionDebugInfoFactory.FromUrl(uri.AbsoluteUri));
        }
    }

    /// <summary>
    /// バンドルをロードします。
    /// </summary>
    /// <returns></returns>
    public async Task RequestAsync(IEnumerable<ICdnLoadRequestBundle> bundles)
    {
        // Task.Run moves both the request-starting loop and the response handling onto the thread
        // pool.
        await Task.Run(async () =>
        {
            try
            {
                // Keyed by bundle, so adding a bundle that compares equal to one already present
                // makes Add throw, which is then wrapped as a Cdn AppException.
                var bundleResMap = new Dictionary<ICdnLoadRequestBundle, Task<HttpResponseMessage>>();

                foreach(var bundle in bundles)
                {
                    var httpClient = HttpClientFactory.GetHttpClient(bundle.RequestUri);

                    var req = HttpRequestMessageFactory.CreateGetRequest(bundle.RequestUri, null, Preference.AdditionalUserAgent);

                    // The send is started but not awaited, so all requests run concurrently.
                    bundleResMap.Add(bundle, httpClient.SendAsync(req, HttpCompletionOption.ResponseHeadersRead));
                }

                // WhenAll throws if any send fails, before any bundle receives a response.
                await Task.WhenAll(bundleResMap.Select(item => item.Value));

                // The first non-success status ends the loop. Bundles handled before it keep their
                // responses and the rest get none.
                foreach (var (bundle, result) in bundleResMap)
                {
                    // Every task has completed after WhenAll, so reading Result does not block.
                    var res = result.Result;

                    // A non-success status throws before the body is read; only successful
                    // bodies are handed to the bundle.
                    if (!res.IsSuccessStatusCode)
                    {
                        throw new AppException(
                            AppExceptionType.Cdn,
                            "CE04-0001-2100",
                            debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(res)
                        );
                    }

                    bundle.SetResponse(await res.GetContentStringAsync());
                }
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // This timeout path adds a close-button label and no debug info, since the failure
                // is not tied to one URI.
                if (AppExceptionHandler.IsTimeoutException(ex))
                    throw new AppException(
                        "ネットワークエラー",
                        "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                        button: "閉じる",
                        ex,
                        AppExceptionType.Cdn);

                throw new AppException(
                    ex,
                    AppExceptionType.Cdn,
                    "CE04-0001-2100");
            }
        });
    }
}
