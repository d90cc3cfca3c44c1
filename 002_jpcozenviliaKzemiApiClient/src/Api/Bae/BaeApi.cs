/*
 * Sends a batch of request bundles as one JSON POST and hands each returned response string back
 * to the bundle whose request id matches. All four RequestAsync overloads end in the
 * endpoint-plus-enumerable one, and the bundle-only overloads use Preference.EndpointUrl as the
 * endpoint. A one-slot semaphore lets only one batch per instance run at a time. Each bundle gets
 * its member id from KzemiApi.Auth.UserId, and the session id goes in a header. A top-level
 * Message in the reply aborts the batch with an AppException; otherwise the body is read as a list
 * of JSON strings, one per response.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae;

using jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Preferences;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using KzemiApiClient.Debugs;
using KzemiApiClient.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// BAEAPIベースの各APIクライアントを定義したクラスです
/// </summary>
public class BaeApi
{
    /// <summary>
    /// プリファレンス
    /// </summary>
    public BaeApiPreference Preference { get; private set; } = new BaeApiPreference();

    private readonly KzemiDebugger Debugger;

    /// <summary>
    /// Initial and maximum count of 1 make this an async lock around the whole batch request, so
    /// concurrent callers wait in WaitAsync until the finally block releases it.
    /// </summary>
    private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

    /// <summary>
    /// コンストラクタです。BAE APIクライアントを生成します。
    /// </summary>
    public BaeApi()
    {
        Debugger = KzemiDebugger.Get(this);
    }

    /// <summary>
    /// バッチAPI要求
    /// </summary>
    /// <param name="bundles"></param>
    public async Task RequestAsync(params IBaeApiRequestBundle[] bundles)
    {
        await RequestAsync(Preference?.EndpointUrl, bundles);
    }

    /// <summary>
    /// バッチAPI要求
    /// </summary>
    /// <param name="bundles"></param>
    public async Task RequestAsync(IEnumerable<IBaeApiRequestBundle> bundles)
    {
        await RequestAsync(Preference?.EndpointUrl, bundles);
    }

    /// <summary>
    /// バッチAPI要求
    /// </summary>
    /// <param name="bundles"></param>
    public async Task RequestAsync(string baseUrl, params IBaeApiRequestBundle[] bundles)
    {
        // The cast selects the IEnumerable overload; without it the array argument would bind back
        // to this params overload and recurse forever.
        await RequestAsync(baseUrl, (IEnumerable<IBaeApiRequestBundle>)bundles);
    }

    /// <summary>
    /// バッチ型モノリスAPI要求処理を実行し、応答をそれぞれのバンドルに割当てます。
    /// </summary>
    /// <param name="bundles">処理要求バンドル</param>
    /// <exception cref="AppException"></exception>
    public async Task RequestAsync(string endPointUrl, IEnumerable<IBaeApiRequestBundle> bundles)
    {
        HttpResponseMessage response = null;

        try
        {
            // Waiting happens inside the try so the finally block releases the semaphore on every
            // exit path, including exceptions thrown by the preference check.
            await semaphore.WaitAsync();

            Preference.EnsurePreferenceSetValidity();

            // 実際の型でシリアライズしてparamsを含めるため、objectで保持する
            var requestObjects = new List<object>();

            var requestMethodNames = new List<string>();

            // bundles is enumerated here and again when responses are matched, so it must yield
            // the same bundle objects both times.
            foreach (var bundle in bundles)
            {
                // MemberIdセットを設定する
                bundle.SetMemberId(KzemiApi.Auth.UserId);

                requestObjects.Add(bundle.GetRequest());

                var methodName = bundle.GetRequest()?.Method;

                // Null or empty method names are skipped and duplicates are kept once, in
                // first-seen order: requests for a.get, b.get, a.get give the list a.get, b.get.
                if (!string.IsNullOrEmpty(methodName) && !requestMethodNames.Contains(methodName))
                    requestMethodNames.Add(methodName);
            }

            // With no named methods, no query is appended and the endpoint is posted to unchanged.
            var uriQueryPath = string.Empty;

            if (requestMethodNames.Count > 0)
            {
                // The names are joined with '-' and escaped, e.g. a.get and b.get give
                // api=a.get-b.get; '&' is used instead of '?' when the endpoint already has a
                // query.
                uriQueryPath = (endPointUrl.Contains('?') ? "&" : "?") + $"api={Uri.EscapeDataString(string.Join("-", requestMethodNames))}";
            }

            var requestsJson = JsonUtil.SerializeObject(requestObjects);

            // The client is chosen by the bare endpoint, without the api query added above.
            var httpClient = HttpClientFactory.GetHttpClient(endPointUrl);

            var req = HttpRequestMessageFactory.CreatePostJsonRequest(
                endPointUrl + uriQueryPath,
                requestsJson,
                new Dictionary<string, string>
                {
#nullable disable
                    { RequestHeaderName.API_VERSION, Preference.ApiVersion },
                    { RequestHeaderName.CALLER_ID, Preference.CallerId },
                    { RequestHeaderName.HTTPS_KEY, KzemiApi.Auth.SessionId }
#nullable enable
                });

            // Sending returns once the headers arrive, and the status code is not checked, so
            // error bodies go through the same parsing below.
            response = await httpClient.SendAsync(req, HttpCompletionOption.ResponseHeadersRead);

            var resJson = await response.GetContentStringAsync();

            string responseMessage = null;

            try
            {
                //ErrorResponseで失敗した際には、システム共通エラーのリクエストにならないように別段区切る。
                var uppdad = JsonUtil.DeserializeObject<BaeApiResponseBase>(resJson);

                if (!string.IsNullOrEmpty(uppdad.Message))
                    responseMessage = uppdad.Message;
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception)
            {
            }

            if (!string.IsNullOrEmpty(responseMessage))
            {
                throw new AppException(
                    AppExceptionType.Bae
                );
            }

            // The body is expected as a JSON array of strings, each of which is itself a JSON
            // response object with an id.
            var responses = JsonUtil.DeserializeObject<List<string>>(resJson);

            foreach (var responseString in responses)
            {
                var requestResponse = JsonUtil.DeserializeObject<BaeApiResponseBase>(responseString);

                foreach (var bundle in bundles)
                {
                    // Responses are matched to bundles by an exact id comparison. A response with
                    // no matching bundle is ignored, and a bundle with no response is neither set
                    // nor validated.
                    if (string.Equals(bundle.RequestId, requestResponse.Id))
                    {
                        bundle.SetResponse(responseString);
                        // A validator that throws stops the loop, so later bundles receive no
                        // response.
                        bundle.Validate(Preference.ResponseValidator);
                    }
                }
            }
        }
        catch (AppException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // A failure before SendAsync returns leaves response null, so the debug info then has
            // no response to describe.
            if (response != null)
                throw new AppException(
                    ex,
                    AppExceptionType.Bae,
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(response));

            throw new AppException(
                ex,
                AppExceptionType.Bae,
                debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(response));
        }
        finally
        {
            semaphore.Release();
        }
    }

    /// <summary>
    /// HTTPリクエストヘッダー名
    /// </summary>
#nullable disable
    public static class RequestHeaderName
    {
        /// <summary>
        /// APIのバージョン
        /// </summary>
        public const string API_VERSION = "X-Api-Version";
        /// <summary>
        /// コーラーID
        /// </summary>
        public const string CALLER_ID = "X-Caller-Id";
        /// <summary>
        /// セッションID
        /// </summary>
        public const string HTTPS_KEY = "X-LOCAL-APP-HTTPS-KEY";

    }
#nullable enable
}
