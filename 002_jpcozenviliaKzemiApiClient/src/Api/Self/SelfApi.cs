/*
 * Serializes a TamamaruSynchroRequest to JSON, POSTs it to a fixed synchro path under
 * Preference.BaseUrl, and parses the reply body into a TamamaruSynchroResponse. Calls on one
 * instance run one at a time. A one-slot semaphore is taken before the request is built and
 * released in finally, after the body has been read and parsed. Preference.BaseUrl is read on
 * every call, so it must be set before the first request.
 */
using System.Net.Http;

using jp.co.zenvilia.KzemiApiClient.Api.Self.Preferences;
using jp.co.zenvilia.KzemiApiClient.Api.Self.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Self.Responses;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Self
{
    public class SelfApi
    {
        /// <summary>
        /// リクエストヘッダー名
        /// </summary>
        public static class RequestHeaderName
        {
            /// <summary>
            /// コンテンツタイプ
            /// </summary>
            public const string CONTENT_TYPE = "ContentType";
        }

        /// <summary>
        /// 情報同期 アクションパス
        /// </summary>
        private const string SYNCHRO_API_ACTION_PATH = @"/api/v1/selfcmps/zenvilia/sakusuta/synchro";

        /// <summary>
        /// デバッガー
        /// </summary>
        private readonly KzemiDebugger Debugger;

        /// <summary>
        /// 設定値
        /// </summary>
        public SelfApiPreferences Preference { get; private set; } = new();

        /// <summary>
        /// セマフォ
        /// </summary>
        private readonly SemaphoreSlim semaphore = new(1, 1);


        public SelfApi()
        {
            Debugger = KzemiDebugger.Get(this);
        }


        /// <summary>
        /// たままるライト連携 情報同期 - 再生データ作成要求
        /// </summary>
        /// <param name="requestData">リクエストデータ</param>>
        public async Task<TamamaruSynchroResponse>
            RequestAsync(TamamaruSynchroRequest requestData)
        {
            // The wait is inside try, so finally frees the slot whether building, sending, reading
            // or parsing throws.
            try
            {
                // セマフォ
                await semaphore.WaitAsync();

                // ボディ
                string paramString = JsonUtil.SerializeObject(requestData);

                // URL
                string url = StringUtil.CombineUrl(
                    Preference.BaseUrl,
                    SYNCHRO_API_ACTION_PATH
                );
                
                // ------------------
                // リクエスト
                // ------------------
                HttpClient httpClient = HttpClientFactory.GetHttpClient(url);

                // The body is the serialized requestData. The dictionary adds one extra header,
                // named ContentType, with the JSON media type.
                HttpRequestMessage httpRequestMessage = HttpRequestMessageFactory.CreatePostJsonRequest(
                    url,
                    paramString,
                    new Dictionary<string, string>()
                    {
                        [RequestHeaderName.CONTENT_TYPE] = "application/json"
                    }
                );

                // リクエスト送信
                HttpResponseMessage response = await httpClient.SendAsync(
                    httpRequestMessage,
                    HttpCompletionOption.ResponseHeadersRead
                );

                // ResponseHeadersRead makes SendAsync return once headers arrive, so the body is
                // read here while the semaphore is still held. The result is whatever the body
                // parses to.
                string result = await response.Content.ReadAsStringAsync();
                // 戻り値
                return JsonUtil.DeserializeObject<TamamaruSynchroResponse>(result, true);
            }
            // NOTE: Web API 内で当クラスに登録されていな例外が投げられた場合、
            // ResultError の ErrorType が classNotRegistered の場合を考慮して
            // 例外をそのままスローする
            catch (AppException)
            {
                // Exceptions of either kind leave unchanged. The only work on failure is the
                // release in finally.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs after a return as well as after a throw, so the next waiting call on this
                // instance can go ahead.
                semaphore.Release();
            }
        }
    }
}
