/*
 * Posts log records and debug log entries as JSON over HTTP and turns every failure into an
 * AppException. The record path builds a JSON-RPC style body from Preference and hands it to
 * RequestAsyncInternal, which serializes it, adds version, caller and session headers, sends it,
 * checks the status, then deserializes and optionally validates the reply. The debug path does the
 * same against a fixed path under DebugLogBaseUrl. Each path has its own one-slot semaphore, so
 * one call of each kind runs at a time per instance, but the two kinds can overlap.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Log.Preferences;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Responses;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Log;

public class LogApi
{
    private readonly KzemiDebugger Debugger;

    public LogApiPreference Preference { get; private set; } = new();

    public LogApi()
    {
        Debugger = KzemiDebugger.Get(this);
    }

    /// <summary>
    /// Returns true with no network call for a null or empty list; otherwise true only when the
    /// reply's Result is 0. Failures throw AppException rather than returning false.
    /// </summary>
    public async Task<bool> RequestAsync(IList<LogRecord> records, CancellationToken? token = null)
    {
        // records?.Count is null for a null list, and null > 0 is false, so this one test covers
        // both null and zero items.
        if (!(records?.Count > 0))
        {
            return true;
        }
        Preference.EnsurePreferenceSetValidity();

        var requestBody = new LogApiRequest()
        {
            JsonRpc = Preference.JsonRPCVersion,
            Params = new LogApiRequestParams()
            {
                Logs = records,
            },
        };
        return (await RequestAsyncInternal(Preference.BaseUrl, requestBody, token)).Result == 0;
    }

    private readonly SemaphoreSlim semaphore = new(1, 1);

    private async Task<LogApiResponse> RequestAsyncInternal(string url, LogApiRequest requestBody, CancellationToken? token = null)
    {
        try
        {
            await semaphore.WaitAsync();

            // Checked again once the semaphore is held, so the values read below are validated at
            // send time.
            Preference.EnsurePreferenceSetValidity();

            var requestBodyJson = JsonUtil.SerializeObject(requestBody);

            var httpClient = HttpClientFactory.GetHttpClient(url);
            var request = HttpRequestMessageFactory.CreatePostJsonRequest(url, requestBodyJson, new Dictionary<string, string>()
            {
                { "X-Api-Version", Preference.ApiVersion },
                { "X-Caller-Id", Preference.CallerId },
                { "X-LOCAL-APP-HTTPS-KEY", KzemiApi.Auth.SessionId },
            });
            // ResponseContentRead buffers the whole body before returning; without a supplied
            // token the send cannot be cancelled.
            var res = await httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead, token ?? CancellationToken.None);

            if (!res.IsSuccessStatusCode)
            {
                var catchMethod = "none";
                // Only 460 and 470 ask the caller to update the session: 470 gives
                // "update_session", while 500 gives "none".
                if ((int)res.StatusCode == 460 || (int)res.StatusCode == 470)
                {
                    catchMethod = "update_session";
                }
                throw new AppException(
                    AppExceptionType.Log,
                    "CE13-0001-2100",
                    catchMethod,
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(res)
                    );
            }

            var content = await res.Content.ReadAsStringAsync();

            var response = JsonUtil.DeserializeObject<LogApiResponse>(content);

            Preference.ResponseValidator?.EnsureLogApiResponseValidity(response);

            return response;
        }
        catch (AppException)
        {
            // Rethrown as is, so errors raised above are not rewrapped by the general catch below.
            throw;
        }
        catch (Exception e)
        {
            // A timeout gets a user-facing network-timeout title, message and close label instead
            // of the generic error code.
            if (AppExceptionHandler.IsTimeoutException(e))
            {
                throw new AppException(
                    "ネットワークエラー",
                    "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                    "閉じる",
                    e,
                    AppExceptionType.Log,
                    null,
                    "none",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url)
                    );
            }

            throw new AppException(
                e,
                AppExceptionType.Log,
                "CE13-0001-2100",
                "none",
                debugInfo: AppExceptionDebugInfoFactory.FromUrl(url)
            );
        }
        finally
        {
            // Released in finally so a failed request does not block later calls.
            semaphore.Release();
        }
    }

    /// <summary>
    /// A separate lock, so debug posts do not wait on the record semaphore.
    /// </summary>
    private readonly SemaphoreSlim debugLogSemaphore = new(1, 1);
    public async Task<DebugLogApiResponse> RequestAsync(DebugLogApiRequest request, CancellationToken? token = null)
    {
        // Built outside the try, so a failure here escapes unwrapped and before the semaphore is
        // taken.
        var url = StringUtil.CombineUrl(Preference.DebugLogBaseUrl, "/test/kz/log/add.cgi");

        try
        {
            await debugLogSemaphore.WaitAsync();

            Preference.EnsurePreferenceSetValidity();

            var httpClient = HttpClientFactory.GetHttpClient(url);
            var req = HttpRequestMessageFactory.CreatePostJsonRequest(url, JsonUtil.SerializeObject(request), new Dictionary<string, string>()
            {
                { "X-Api-Version", Preference.ApiVersion },
                { "X-Caller-Id", Preference.CallerId },
                { "X-LOCAL-APP-HTTPS-KEY", KzemiApi.Auth.SessionId },
            });

            // Returns once headers arrive; the body is read below while the semaphore is still
            // held.
            var res = await httpClient.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, token ?? CancellationToken.None);

            if (!res.IsSuccessStatusCode)
            {
                // Every non-success status maps to "none" here; there is no session-update case.
                throw new AppException(
                    "エラー",
                    "大変申し訳ありません。エラーが発生しました。",
                    AppExceptionType.Log,
                    "CE13-0002-2100",
                    "none",
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(res)
                    );
            }

            var content = await res.Content.ReadAsStringAsync();
            return JsonUtil.DeserializeObject<DebugLogApiResponse>(content);
        }
        catch (AppException)
        {
            throw;
        }
        catch (Exception e)
        {
            throw new AppException(
                e,
                AppExceptionType.Log,
                "CE13-0002-2100",
                "none",
                debugInfo: AppExceptionDebugInfoFactory.FromUrl(url)
            );
        }
        finally
        {
            debugLogSemaphore.Release();
        }
    }
}
