/*
 * Client for one backend's HTTP API. Each typed method passes a path, a four-digit code and a
 * request object to ExeWebApiAsync, which posts the request as JSON to Preference.BaseUrl plus the
 * path and returns the parsed response. GetTimeAsync (a GET) and HashAndEncryptAsync (a form post)
 * repeat the same send-and-check steps by hand. All three senders share one semaphore, so an
 * instance runs at most one request at a time and later callers wait. Failures inside the send
 * path surface as AppException, with a code shaped CE07-{code}-{detail} and debug info taken from
 * the response or the URL.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Preferences;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws
{
    public class AwsApi
    {
        private readonly KzemiDebugger Debugger;
        public AwsApiPreference Preference { get; private set; } = new AwsApiPreference();

        /// <summary>
        /// Single-slot gate used by GetTimeAsync, ExeWebApiAsync and HashAndEncryptAsync. Each
        /// waits on it inside try and releases it in finally, so a thrown exception still frees the
        /// slot for the next queued call.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public AwsApi()
        {
            this.Debugger = KzemiDebugger.Get(this);
        }

        /// <summary>
        /// Derived on every read from KzemiApi.Auth.UserId and the current Preference key and IV.
        /// Nothing is cached, so a changed user or key takes effect on the next read.
        /// </summary>
        public string EncryptedMemberId
        {
            get
            {
                var enc = System.Text.Encoding.UTF8;
                // The user id is hashed with SHA-256 over its UTF-8 bytes, and the hash is turned
                // into a string by ByteHashToString. That string, not the raw id, is what gets
                // encrypted.
                var hash = EncryptionUtil.ByteHashToString(EncryptionUtil.GetSHA256Hash(KzemiApi.Auth.UserId, enc), true);
                // Key and IV are used as their UTF-8 bytes. AES-256 in CBC mode needs a 32-byte
                // key and a 16-byte IV, so the preference strings must encode to exactly those
                // lengths. The ciphertext is returned as Base64.
                return EncryptionUtil.ByteToBase64String(EncryptionUtil.Encrypt(
                    enc.GetBytes(hash),
                    enc.GetBytes(Preference.AesEncryptionKey), 
                    enc.GetBytes(Preference.AesEncryptionInitializeVector), 
                    EncryptionUtil.AlgorithmPreset.AES256bit_CBC_PKCS7));
            }
        }

        /// <summary>
        /// サーバ日時を取得する
        /// </summary>
        public async Task<DateTime> GetTimeAsync()
        {
            // The URL is built before the try so the catch blocks can put it into debug info.
            string url = Preference.BaseUrl + "/api/getTime";
            try
            {
                // Acquired inside the try so the finally always pairs a release with it.
                await this.semaphore.WaitAsync();
                var client = HttpClientFactory.GetHttpClient(url, false);
                var requestMessage = HttpRequestMessageFactory.CreateGetRequest(url, null, null, true);
                // ResponseHeadersRead returns as soon as headers arrive, so the status check can
                // run before the body is read.
                var responseMessage = await client.SendAsync(requestMessage, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                if (!responseMessage.IsSuccessStatusCode)
                {
                    throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Derukiso, "CE07-0001-2100", debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(responseMessage));
                }

                // 文字列に変換
                var content = await responseMessage.GetContentStringAsync(true);
                // The body must match the exact pattern year/month/day hour:minute:second, for
                // example "2024/01/05 09:30:00". DateTime.MinValue is passed to the helper as its
                // third argument.
                return DateTimeUtil.ParseExact(content, "yyyy/MM/dd HH:mm:ss", DateTime.MinValue);
            }
            catch (AppException) { throw; }
            catch (Exception ex)
            {
                // Timeouts get a user-facing network message and a close-button label instead of
                // the generic error code.
                if (AppExceptionHandler.IsTimeoutException(ex))
                {
                    throw new AppException(
                        "ネットワークエラー",
                        "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                        "閉じる", ex, AppExceptionType.Derukiso,
                        debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
                }
                // Any other failure, such as a parse or transport error, is wrapped with the same
                // code used for a bad HTTP status.
                throw new AppException(ex, AppExceptionType.Derukiso, "CE07-0001-2100", debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
            finally
            {
                this.semaphore.Release();
            }
        }

        /// <summary>
        /// 共通パス検索API
        /// 大学検索API呼出
        /// </summary>
        /// <param name="searchUnivName">大学名</param>
        /// <param name="univVersion">大学バージョン</param>
        /// <param name="exactMatch">完全一致で検索するか</param>
        public async Task<List<ExamSearchUnivMasterUnivInfo>> SearchUnivAsync(string searchUnivName, string univVersion, bool exactMatch = false)
        {
            string path = "/exam/api/searchUniv";
            // The code fills the middle part of error codes, for example CE07-1002-2100. The
            // request sends Mode "1" when exactMatch is true and "2" otherwise.
            string code = "1002";

            //リクエスト作成
            var request = new ExamSearchUnivApiRequest()
            {
                UnivName = searchUnivName,
                UnivVer = univVersion,
                Mode = exactMatch ? "1" : "2"
            };

            var debug = new Dictionary<string, string>()
            {
                { "searchUnivName", searchUnivName },
                { "univVersion", univVersion },
            };
            // Added separately as text because the debug dictionary holds only strings.
            debug.Add("exactMatch", exactMatch ? "true" : "false");

            // APIを実行する
            var response = await this.ExeWebApiAsync<ExamSearchUnivApiResponse>(path, code, request, debug);

            // 返却
            return response?.UnivList;
        }

        /// <summary>
        /// No debug dictionary is passed, so failures carry only HTTP or URL information.
        /// </summary>
        public async Task<GetUserInfoApiResponse> GetUserInfoAsync(GetUserInfoApiRequest request)
        {
            return await this.ExeWebApiAsync<GetUserInfoApiResponse>("/juken/api/getUserInfo", "2002", request);
        }

        public async Task<GetHomeInfoApiResponse> GetHomeInfoAsync(GetHomeInfoApiRequest request)
        {
            // The request itself must be non-null, because its members are read to build the debug
            // dictionary before ExeWebApiAsync runs. A null BreakSubunit just gives empty strings.
            return await this.ExeWebApiAsync<GetHomeInfoApiResponse>("/juken/api/getHomeInfo", "2003", request, new Dictionary<string, string>() {
                { "breakSubunit_SubjectCd", request.BreakSubunit?.SubjectCd ?? "" },
                { "breakSubunit_CourseCd", request.BreakSubunit?.CourseCd ?? "" },
                { "breakSubunit_UnitCd", request.BreakSubunit?.UnitCd ?? "" },
                { "breakSubunit_SubunitCd", request.BreakSubunit?.SubunitCd ?? "" }
            });
        }

        public async Task<GetCoursesApiResponse> GetCoursesAsync(GetCoursesApiRequest request)
        {
            return await this.ExeWebApiAsync<GetCoursesApiResponse>("/juken/api/getCourses", "2004", request);
        }

        public async Task<GetUnitsApiResponse> GetUnitsAsync(GetUnitsApiRequest request)
        {
            return await this.ExeWebApiAsync<GetUnitsApiResponse>("/juken/api/getUnits", "2005", request, new Dictionary<string, string>() {
                { "SubjectCd", request.SubjectCd ?? "" },
                { "CourseCd", request.CourseCd ?? "" }
            });
        }

        public async Task<GetSubunitInfoApiResponse> GetSubunitInfoAsync(GetSubunitInfoApiRequest request)
        {
            return await this.ExeWebApiAsync<GetSubunitInfoApiResponse>("/juken/api/getSubunitInfo", "2006", request, new Dictionary<string, string>() {
                { "SubjectCd", request.SubjectCd ?? "" },
                { "CourseCd", request.CourseCd ?? "" },
                { "UnitCd", request.UnitCd ?? "" },
                { "SubunitCd", request.SubunitCd ?? "" },
            });
        }

        public async Task<SetUserInfoApiResponse> SetUserInfoAsync(SetUserInfoApiRequest request)
        {
            // Each nested Settings and UnivInfo lookup falls back to an empty string, so missing
            // settings still produce a full set of debug keys.
            return await this.ExeWebApiAsync<SetUserInfoApiResponse>("/juken/api/setUserInfo", "2001", request, new Dictionary<string, string>() {
                { "UnivCourseCd", request.Settings?.CourseCd ?? "" },
                { "BunriCd", request.Settings?.BunriCd ?? "" },
                { "UnivVer", request.Settings?.UnivInfo?.UnivVer ?? "" },
                { "UnivCd", request.Settings?.UnivInfo?.UnivCd ?? "" },
                { "GakubuCd", request.Settings?.UnivInfo?.GakubuCd ?? "" },
            });
        }

        public async Task<SetSubunitResultResponse> SetSubunitResultAsync(SetSubunitResultRequest request)
        {
            // QuestionCount is logged as "0" when Questions is null.
            return await this.ExeWebApiAsync<SetSubunitResultResponse>("/juken/api/setSubunitResult", "2007", request, new Dictionary<string, string>() {
                { "SubjectCd", request.SubjectCd ?? "" },
                { "CourseCd", request.CourseCd ?? "" },
                { "UnitCd", request.UnitCd ?? "" },
                { "SubunitCd", request.SubunitCd ?? "" },
                { "QuestionCount", request.Questions?.Count.ToString() ?? "0" }
            });
        }

        public async Task<GetExamsApiResponse> GetExamsAsync(GetExamsApiRequest request)
        {
            return await this.ExeWebApiAsync<GetExamsApiResponse>("/juken/api/getExams", "2008", request);
        }

        public async Task<GetExamInfoApiResponse> GetExamInfoAsync(GetExamInfoApiRequest request)
        {
            return await this.ExeWebApiAsync<GetExamInfoApiResponse>("/juken/api/getExamInfo", "2009", request, new Dictionary<string, string>() {
                { "SubjectCd", request.SubjectCd ?? "" },
                { "ExamCd", request.ExamCd ?? "" },
            });
        }

        public async Task<SetExamResultApiResponse> SetExamResultAsync(SetExamResultApiRequest request)
        {
            return await this.ExeWebApiAsync<SetExamResultApiResponse>("/juken/api/setExamResult", "2010", request, new Dictionary<string, string>() {
                { "SubjectCd", request.SubjectCd ?? "" },
                { "ExamCd", request.ExamCd ?? "" },
            });
        }

        public async Task<SetStudyCastKeyApiResponse> SetStudyCastKeyAsync(SetStudyCastKeyApiRequest request)
        {
            return await this.ExeWebApiAsync<SetStudyCastKeyApiResponse>("/juken/api/setStudyCastKey", "2011", request);
        }

        public async Task<DeleteStudyCastKeyApiResponse> DeleteStudyCastKeyAsync(DeleteStudyCastKeyApiRequest request)
        {
            return await this.ExeWebApiAsync<DeleteStudyCastKeyApiResponse>("/juken/api/deleteStudyCastKey", "2012", request);
        }

        public async Task<GetHistoryDataApiResponse> GetHistoryDataAsync(GetHistoryDataApiRequest request)
        {
            return await this.ExeWebApiAsync<GetHistoryDataApiResponse>("/juken/api/getHistoryData", "2013", request);
        }

        /// <summary>
        /// 汎用的なWebApiを実行する
        /// </summary>
        public async Task<T> ExeWebApiAsync<T>(string path, string code, object request, IDictionary<string, string> additionalDebugInfo = null) where T : AwsApiJsonResponseBase
        {
            // The path is appended directly, so it must start with a slash, as every caller in
            // this class does.
            string url = Preference.BaseUrl + path;
            try
            {
                await this.semaphore.WaitAsync();
                var client = HttpClientFactory.GetHttpClient(url, false);
                // The request object is serialized to a JSON body. The typed methods pass their
                // request classes, and SearchUnivAsync passes an ExamSearchUnivApiRequest.
                var requestMessage = HttpRequestMessageFactory.CreatePostJsonRequest(url, JsonUtil.SerializeObject(request, true), null, null, true);
                var responseMessage = await client.SendAsync(requestMessage, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                if (!responseMessage.IsSuccessStatusCode)
                {
                    // An HTTP failure gives CE07-{code}-2100. For example, GetUnitsAsync with a
                    // 500 status gives CE07-2005-2100.
                    throw new AppException(AppExceptionType.Derukiso, $"CE07-{code}-2100", debugInfo: AppExceptionDebugInfoFactory.Merge(
                        AppExceptionDebugInfoFactory.FromHttpResponse(responseMessage), additionalDebugInfo));
                }

                // The constraint on T guarantees that ErrorCd exists, so an application-level
                // error can arrive inside a successful HTTP response.
                var response = await responseMessage.GetContentJsonAsync<T>(true);
                if (!string.IsNullOrEmpty(response.ErrorCd))
                {
                    // The detail part is the four characters after the first of ErrorCd. For
                    // example, an ErrorCd of "X1234" from GetUnitsAsync gives CE07-2005-1234. An
                    // ErrorCd shorter than five characters makes Substring throw, and the general
                    // catch then reports the -2100 code instead.
                    throw new AppException(AppExceptionType.Derukiso, $"CE07-{code}-{response.ErrorCd.Substring(1, 4)}", debugInfo: AppExceptionDebugInfoFactory.Merge(
                        AppExceptionDebugInfoFactory.FromHttpResponse(responseMessage), additionalDebugInfo));
                }
                // AppExceptions thrown above pass through the first catch unchanged, so only other
                // exceptions reach the wrapping below and nothing is wrapped twice.
                return response;
            }
            catch (AppException) { throw; }
            catch (Exception ex)
            {
                if (AppExceptionHandler.IsTimeoutException(ex))
                {
                    throw new AppException(
                        "ネットワークエラー",
                        "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                        "閉じる", ex, AppExceptionType.Derukiso,
                        debugInfo: AppExceptionDebugInfoFactory.Merge(
                            AppExceptionDebugInfoFactory.FromUrl(url), additionalDebugInfo)
                    );
                }
                // The per-call values are merged with the URL here, because no response may exist
                // at this point.
                throw new AppException(ex, AppExceptionType.Derukiso, $"CE07-{code}-2100", debugInfo: AppExceptionDebugInfoFactory.Merge(
                    AppExceptionDebugInfoFactory.FromUrl(url), additionalDebugInfo));
            }
            finally
            {
                this.semaphore.Release();
            }
        }

        public async Task<HashAndEncryptApiResponse> HashAndEncryptAsync()
        {
            string url = Preference.BaseUrl + "/api/debug/hashAndEncrypt";
            try
            {
                await this.semaphore.WaitAsync();
                var client = HttpClientFactory.GetHttpClient(url, false);
                // The request object is serialized to JSON and read back as a string dictionary.
                // This turns its JSON property names and values into form fields for the form
                // post.
                var requestObject = JsonUtil.SerializeObject(new HashAndEncryptApiRequest() { BemorizeId = KzemiApi.Auth.UserId }, true);
                var content = JsonUtil.DeserializeObject<Dictionary<string, string>>(requestObject, true);
                var requestMessage = HttpRequestMessageFactory.CreatePostFormRequest(url, content, null, null, true);
                var responseMessage = await client.SendAsync(requestMessage, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                if (!responseMessage.IsSuccessStatusCode)
                {
                    throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Derukiso, "CE07-0000-2100", debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(responseMessage));
                }

                return await responseMessage.GetContentJsonAsync<HashAndEncryptApiResponse>(true);
            }
            catch (AppException) { throw; }
            catch (Exception ex)
            {
                // Unlike the other senders, timeouts get no special message here and use the same
                // code as every other failure.
                throw new AppException(ex, AppExceptionType.Derukiso, "CE07-0000-2100", debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
            finally
            {
                this.semaphore.Release();
            }
        }
    }
}
