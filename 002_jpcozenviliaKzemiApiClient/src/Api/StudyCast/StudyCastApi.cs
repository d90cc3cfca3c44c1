/*
 * Calls two StudyCast endpoints with a Bearer key: synchronize by PATCH and timeAdd by POST, each
 * with a small JSON body. Both public methods go through RequestAsync, which builds the URL from
 * Preference.EndPointUrl and holds a one-slot semaphore only for the send. It turns transport
 * failures into AppException with a code chosen by path. The body is then parsed into
 * StudyCastApiResponseBase. A per-endpoint check either returns that result or throws AppException
 * with a code built from the server's Code.
 */
using System.Text;
using System.Net.Http;

using jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Preferences;
using jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Responses;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Definitions;

namespace jp.co.zenvilia.KzemiApiClient.Api.StudyCast
{
    public class StudyCastApi
    {
        /// <summary>
        /// リクエストヘッダ名
        /// </summary>
        public static class RequestHeaderName
        {
            /// <summary>
            /// 認証
            /// </summary>
            public const string AUTHORIZATION = "Authorization";
        }

        /// <summary>
        /// デバッガー
        /// </summary>
        private readonly KzemiDebugger Debugger;

        /// <summary>
        /// 設定値
        /// </summary>
        public StudyCastApiPreference Preference { get; private set; } = new();
        
        /// <summary>
        /// セマフォ
        /// </summary>
        private readonly SemaphoreSlim semaphore = new(1, 1);


        /// <summary>
        /// Preference starts empty. EndPointUrl and ApiKey must be set on it before the first
        /// request, since both are read at send time.
        /// </summary>
        public StudyCastApi()
        {
            Debugger = KzemiDebugger.Get(this);
        }

        /// <summary>
        /// 情報同期要求
        /// </summary>
        /// <param name="userKey">エレメンタリa/b/c及び個別の個人ID, userIdに格納されているハッシュ</param>
        public async Task<StudyCastApiResponseBase> RequestSynchronizeAsync(string userKey)
        {
            // ------------------
            // リクエスト
            // ------------------
            SynchronizeRequest request = new()
            {
                UserKey = userKey
            };

            // RequestAsync returns after only the headers are read. The body is read on the next
            // line, after the semaphore has been released.
            HttpResponseMessage httpResponse = await RequestAsync(
                HttpMethod.Patch,
                "/api/v1/studyCasts/synchronize",
                JsonUtil.SerializeObject(request)
            );

            // ------------------
            // レスポンスのチェック
            // ------------------
            StudyCastApiResponseBase response = JsonUtil.DeserializeObject<StudyCastApiResponseBase>(await httpResponse.GetContentStringAsync());
            // Success is judged from the parsed Success flag and Code, not from the HTTP status
            // code. A 5002 or 5005 failure returns here without throwing.
            CheckSynchronizeResponse(response, httpResponse);

            // For a tolerated 5002 or 5005 the caller still gets Success false and the Code, and
            // must react to them itself.
            return response;
        }

        /// <summary>
        /// 学習時間を蓄積要求
        /// </summary>
        /// <param name="category">1:日本史,2:世界史ほか</param>
        /// <param name="time">最後に「達成」した時刻以降、何秒間勉強をしたかの情報、24*60*60=86,400秒超えている場合は86,400を指定</param>
        /// <param name="userKey">エレメンタリa/b/c及び個別の個人ID, userIdに格納されているハッシュ</param>
        public async Task<StudyCastApiResponseBase> RequestTimeAddAsync(string category, int time, string userKey)
        {
            // ------------------
            // リクエスト
            // ------------------
            // 上限を24時間で切る
            if (time > 1 * 24 * 60 * 60)
            {
                // Example: time 90,000 becomes 86,400. Values at or below the cap, including zero
                // or negative ones, pass unchanged.
                time = 1 * 24 * 60 * 60;
            }
            TimeAddRequest? request = new()
            {
                Category = category,
                Time = time,
                UserKey = userKey
            };

            // POST to the timeAdd path. As with synchronize, the body is read afterwards, outside
            // the semaphore.
            HttpResponseMessage httpResponse = await RequestAsync(
                HttpMethod.Post,
                "/api/v1/studyCasts/timeAdd",
                JsonUtil.SerializeObject(request)
            );

            // ------------------
            // レスポンスのチェック
            // ------------------
            StudyCastApiResponseBase response = JsonUtil.DeserializeObject<StudyCastApiResponseBase>(await httpResponse.GetContentStringAsync());
            // Unlike the synchronize check, every unsuccessful result throws here. Codes 5002 and
            // 5007 only change the message.
            CheckTimeAddResponse(response, httpResponse);

            return response;
        }


        /// <summary>
        /// API リクエスト
        /// </summary>
        /// <param name="httpMethod">HTTP メソッド</param>
        /// <param name="apiPath">API パス</param>
        /// <param name="paramString">リクエストボディ</param>
        /// <returns>Web APIの戻り値</returns>
        private async Task<HttpResponseMessage> RequestAsync(HttpMethod httpMethod, string apiPath, string paramString)
        {
            // Declared outside try so the catch can pass it to the debug info. It stays null when
            // SendAsync itself threw.
            HttpResponseMessage? response = null;

            // The semaphore covers only URL building and the send up to the response headers.
            // Concurrent calls on the shared instance queue here.
            try
            {
                // セマフォ
                await semaphore.WaitAsync();

                // URL
                string url = StringUtil.CombineUrl(Preference.EndPointUrl, apiPath);

                // ------------------
                // リクエスト
                // ------------------
                HttpClient httpClient = HttpClientFactory.GetHttpClient(url);

                // The body is sent as UTF-8 with the JSON media type. The header is "Bearer " plus
                // Preference.ApiKey, read now, so a null key yields just "Bearer ".
                HttpRequestMessage httpRequestMessage = HttpRequestMessageFactory.CreateSendStringRequest(
                    httpMethod,
                    url,
                    paramString,
                    Encoding.UTF8,
                    "application/json",
                    new Dictionary<string, string>
                    {
                        [RequestHeaderName.AUTHORIZATION] = "Bearer " + Preference.ApiKey
                    }
                );

                // リクエスト送信
                response = await httpClient.SendAsync(
                    httpRequestMessage,
                    HttpCompletionOption.ResponseHeadersRead
                );

                // Returned with its content unread. The caller reads the body stream after the
                // semaphore is free.
                return response;
            }
            // NOTE: Web API 内で当クラスに登録されていな例外が投げられた場合、
            // ResultError の ErrorType が classNotRegistered の場合を考慮して
            // 例外をそのままスローする
            catch (AppException)
            {
                // An AppException raised inside the try leaves as is, so it is not wrapped a
                // second time by the general catch below.
                throw;
            }
            catch (Exception ex)
            {
                // エラーコード
                string errorCode = "";
                // Picks the code for the wrapped exception by matching the exact API path. A path
                // matching neither endpoint gets the default code.
                switch (apiPath)
                {
                    case "/api/v1/studyCasts/synchronize":
                        errorCode = "CE08-0001-2100";
                        break;
                    case "/api/v1/studyCasts/timeAdd":
                        errorCode = "CE08-0002-2100";
                        break;
                    default:
                        errorCode = "CE08-0000-2100";
                        break;
                }

                // HttpClient リクエストタイムアウト例外の場合
                if (AppExceptionHandler.IsTimeoutException(ex))
                {
                    // A timeout gets fixed network-error texts in place of the exception's own.
                    // Both this and the general wrap below are typed StudyCast and carry the
                    // chosen code.
                    throw new AppException(
                        "ネットワークエラー",
                        "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                        "閉じる",
                        ex,
                        AppExceptionType.StudyCast,
                        errorCode,
                        "none",
                        null,
                        AppExceptionDebugInfoFactory.FromHttpResponse(response));
                }

                // 上記以外
                throw new AppException(ex,
                    AppExceptionType.StudyCast,
                    errorCode,
                    "none",
                    null,
                    AppExceptionDebugInfoFactory.FromHttpResponse(response));
            }
            finally
            {
                // Runs on return and on every throw, so a failed call never leaves the semaphore
                // taken for later calls.
                semaphore.Release();
            }
        }


        /// <summary>
        /// Synchronize レスポンスをチェック
        /// </summary>
        /// <param name="apiRes">API レスポンスボディ</param>
        /// <param name="httpRes">HTTP レスポンス</param>
        private void CheckSynchronizeResponse(StudyCastApiResponseBase apiRes, HttpResponseMessage httpRes)
        {
            // A true Success returns at once, whatever Code and Message hold.
            if (apiRes.Success)
            {
                return;
            }

            // 「大変申し訳ありません。エラーが発生しました。」
            string message = "大変申し訳ありません。エラーが発生しました。";

            // エラーコード
            string errorCode = "CE08-0001-2100";

            // The server code is used only when it is positive and a message is present. Otherwise
            // the generic message and the default code are thrown.
            if (apiRes.Code > 0 & !string.IsNullOrEmpty(apiRes.Message))
            {
                // 5002, 5005 の場合、
                // エラー画面に遷移しない
                if (apiRes.Code == StudyCastApiErrorCode.ERROR_5002 | apiRes.Code == StudyCastApiErrorCode.ERROR_5005)
                {
                    // 5002 and 5005 return without an exception, so these failures do not lead to
                    // an error screen.
                    return;
                }

                // Example: Code 5004 with a message gives the code CE08-0001-5004. The message
                // shown stays the generic one.
                errorCode = "CE08-0001-" + apiRes.Code.ToString();
            }

            // AppException
            throw new AppException(
                message,
                AppExceptionType.None,
                errorCode,
                "none",
                null,
                AppExceptionDebugInfoFactory.FromHttpResponse(httpRes));
        }

        /// <summary>
        /// TimeAdd レスポンスをチェック
        /// </summary>
        /// <param name="apiRes">API レスポンスボディ</param>
        /// <param name="httpRes">HTTP レスポンス</param>
        private void CheckTimeAddResponse(StudyCastApiResponseBase apiRes, HttpResponseMessage httpRes)
        {
            if (apiRes.Success)
            {
                return;
            }

            // 「StudyCastへの学習時間連携に失敗しました。」
            string message = "StudyCastへの学習時間連携に失敗しました。";

            // エラーコード
            string errorCode = "CE08-0002-2100";

            // Same rule as for synchronize: only a positive Code together with a non-empty Message
            // replaces the default code.
            if (apiRes.Code > 0 & !string.IsNullOrEmpty(apiRes.Message))
            {
                // 5002の場合
                if (apiRes.Code == StudyCastApiErrorCode.ERROR_5002)
                {
                    // 「StudyCast連携が切れているため、StudyCastへの学習時間連携に失敗しました。設定画面からStudyCast連携を行ってください。」
                    message = "StudyCast連携が切れているため、StudyCastへの学習時間連携に失敗しました。設定画面からStudyCast連携を行ってください。";
                }

                // 5007の場合
                if (apiRes.Code == StudyCastApiErrorCode.ERROR_5007)
                {
                    // 「1日の勉強時間の合計が24時間を超えているため、StudyCastへの学習時間連携に失敗しました。」
                    message = "1日の勉強時間の合計が24時間を超えているため、StudyCastへの学習時間連携に失敗しました。";
                }

                // Example: Code 5007 with a message yields CE08-0002-5007 and the 24-hour message.
                // Code 5005 keeps the generic message but still throws with CE08-0002-5005.
                errorCode = "CE08-0002-" + apiRes.Code.ToString();
            }

            // AppException
            throw new AppException(
                message,
                AppExceptionType.None,
                errorCode,
                "none",
                null,
                AppExceptionDebugInfoFactory.FromHttpResponse(httpRes));
        }
    }
}
