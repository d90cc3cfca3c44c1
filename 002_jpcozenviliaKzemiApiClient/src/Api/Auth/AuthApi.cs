/*
 * Keeps one client's sign-in state (user, session and auth ids) and drives the login,
 * session-update, one-time-key and logout HTTP calls that create, refresh and clear it. Each call
 * posts a form built from a request object to a path under Preference.BaseUrl, checks the status
 * code, reads the JSON body, runs the optional response validator and only then copies fields into
 * the shared state. Those four calls and OnSsoUrlActivated take the same single-permit semaphore,
 * so only one of them touches the state at a time. CreateSsoUrlAsync also holds a second semaphore
 * while it fetches a one-time key and builds an SSO URL. Exceptions raised inside the request
 * blocks surface as AppException, either passed through or wrapped as a timeout or generic auth
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Preferences;
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth;

public class AuthApi
{
    #region public props

    /// <summary>
    /// UserId is not checked, so a login with CreateSession "OFF" sets UserId but leaves this false
    /// unless ids were already present.
    /// </summary>
    public bool HasSession => !string.IsNullOrEmpty(SessionId) && !string.IsNullOrEmpty(AuthId);

    #endregion
    #region public methods

    public AuthApi()
    {
        this.Debugger = KzemiDebugger.Get(this);
    }

    // セッションの復元
    public void RestoreSession(string userId, string sessionId, string authId)
    {
        // Sets the ids as given, with no validation and no server call. The one-time key and SSO
        // fields are left as they were.
        this.UserId = userId;
        this.SessionId = sessionId;
        this.AuthId = authId;
    }

    // セッションのクリア
    public void ClearSession()
    {
        // Resets all six state fields to empty strings. The three private SSO fields start out
        // null, and this method and OnSsoUrlActivated are what make them empty.
        this.UserId = string.Empty;
        this.SessionId = string.Empty;
        this.AuthId = string.Empty;
        this.LatestOnetimeId = string.Empty;
        this.LatestSsoUrl = string.Empty;
        this.LatestSsoNextUrl = string.Empty;
    }
    
    // userIdのバリデーション
    public bool IsValidUserName(string userName)
    {
        // URLに使われる文字に加えて、!#$%&'*+=^`{|}~ と半角英数字記号のみ
        var validNamePattern = "^[a-zA-Z0-9\\.\\-_@\\?\\/\\+!#\\$%\\&'\\*\\=\\^`\\{|\\}\\~]{1,128}$";
        // Accepts 1 to 128 characters from the listed set. For example "user.name@host" matches,
        // while "a b" (space) or a 129-character name fails.
        return Regex.IsMatch(userName, validNamePattern);
    }
    
    // passwordのバリデーション
    public bool IsValidPassword(string password)
    {
        // 半角英数字記号 (= スペース以上～ASCIIの最後)
        return !string.IsNullOrEmpty(password) && password.All(c => (' ' <= c) && (c <= '~'));
    }

    #region fetch
    // ログイン
    public async Task LoginAsync(string userId, string password, bool createSession = true)
    {
        // The URL is built before the try block, so the catch handlers can attach it to the debug
        // info.
        string url = StringUtil.CombineUrl(this.Preference.BaseUrl, "/appapi/authapi");
        try
        {
            // クエリ発行は１件ずつに制御
            await this.semaphore.WaitAsync();

            // Checked while the semaphore is held, so every request is built from preferences that
            // have already been checked.
            this.Preference.EnsurePreferenceSetValidity();

            var httpClient = HttpClientFactory.GetHttpClient(url);
            // The request object is serialized to JSON and read back as a string dictionary, which
            // turns it into flat form fields. CreateSession is sent as "ON" or "OFF".
            var message = HttpRequestMessageFactory.CreatePostFormRequest(
                url,
                JsonUtil.DeserializeObject<Dictionary<string, string>>(JsonUtil.SerializeObject(
                    new AuthApiRequest
                    {
                        AppId = this.Preference.AppId,
                        UserName = userId,
                        UserPassword = password,
                        CreateSession = createSession ? "ON" : "OFF",
                    }
                ))
            );
            // ConfigureAwait(false) lets the rest of the method continue on a thread-pool thread,
            // not the caller's context.
            var response = await httpClient.SendAsync(message, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            // A non-success status is thrown with the response as debug info. The catch below
            // rethrows it unchanged instead of wrapping it.
            if (!response.IsSuccessStatusCode)
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    AppExceptionType.Auth,
                    errorCode: "CE02-0001-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(response));
            }
            var content = await response.GetContentJsonAsync<AuthApiResponse>();

            // When no validator delegate is set, the content is used without further checks.
            this.Preference.ResponseValidatorDelegate?.EnsureAuthApiResponseValidity(content);

            // UserId is stored even when no session was requested.
            this.UserId = content.UserId;
            if (createSession)
            {
                  // Only entries whose Secure is exactly "true" (case-sensitive) count, and a
                  // later match overwrites an earlier one. If none match, the previous SessionId
                  // is kept.
                  foreach (AuthApiResponseSession session in content.Session)
                  {
                      if (string.Equals(session.Secure, "true"))
                      {
                            this.SessionId = session.Id;
                      }
                  }
                // With createSession false, both SessionId and AuthId keep their earlier values.
                this.AuthId = content.AuthId;
            }
        }
        catch (AppException)
        {
            // AppExceptions from the status check or the validator pass through as they are, so
            // they are not wrapped a second time.
            throw;
        }
        catch (Exception ex)
        {
            // Timeouts get a network error with no error code. Every other failure becomes the
            // same auth error that the status check uses.
            if (AppExceptionHandler.IsTimeoutException(ex))
            {
                throw new AppException(
                    title: "ネットワークエラー",
                    message: "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: null,
                    recoveryOption: "none",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
            else
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: "CE02-0001-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
        }
        finally
        {
            // Runs on every exit path, so a failed call does not block the next one.
            this.semaphore.Release();
        }
    }

    // セッションの更新
    public async Task UpdateSessionAsync()
    {
        // Uses whatever ids are stored at call time; empty ids are still sent.
        await UpdateSessionAsync(this.SessionId, this.AuthId);
    }

    public async Task UpdateSessionAsync(string sessionId, string authId)
    {
        string url = StringUtil.CombineUrl(this.Preference.BaseUrl, "/appapi/update");
        try
        {
            // クエリ発行は１件ずつに制御
            await this.semaphore.WaitAsync();

            this.Preference.EnsurePreferenceSetValidity();

            var httpClient = HttpClientFactory.GetHttpClient(url);
            var message = HttpRequestMessageFactory.CreatePostFormRequest(
                url,
                JsonUtil.DeserializeObject<Dictionary<string, string>>(JsonUtil.SerializeObject(new UpdateApiRequest
                {
                    AppId = this.Preference.AppId,
                    SessionId = sessionId,
                    AuthId = authId,
                }))
            );
            var response =  await httpClient.SendAsync(message, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    AppExceptionType.Auth,
                    errorCode: "CE02-0002-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(response));
            }
            var content = await response.GetContentJsonAsync<UpdateApiResponse>();

            this.Preference.ResponseValidatorDelegate?.EnsureUpdateApiResponseValidity(content);

            this.UserId = content.UserId;
            // Unlike login, the session list is always read here, and UserId and AuthId are always
            // overwritten from the response.
            foreach (AuthApiResponseSession session in content.Session)
            {
                if (string.Equals(session.Secure, "true"))
                {
                    this.SessionId = session.Id;
                }
            }
            this.AuthId = content.AuthId;
        }
        catch (AppException)
        {
            throw;
        }
        catch (Exception ex)
        {
            if (AppExceptionHandler.IsTimeoutException(ex))
            {
                throw new AppException(
                    title: "ネットワークエラー",
                    message: "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: null,
                    recoveryOption: "none",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
            else
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: "CE02-0002-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
        }
        finally
        {
            this.semaphore.Release();
        }
    }

    /// <summary>
    /// Forwards the stored SessionId and AuthId.
    /// </summary>
    public async Task<string> GetOnetimeKey()
    {
        return await GetOnetimeKey(this.SessionId, this.AuthId);
    }

    public async Task<string> GetOnetimeKey(string sessionId, string authId)
    {
        string url = StringUtil.CombineUrl(this.Preference.BaseUrl, "/appapi/onetimekey");
        try
        {
            // クエリ発行は１件ずつに制御
            await this.semaphore.WaitAsync();

            this.Preference.EnsurePreferenceSetValidity();

            var httpClient = HttpClientFactory.GetHttpClient(url);
            var message = HttpRequestMessageFactory.CreatePostFormRequest(
                url,
                JsonUtil.DeserializeObject<Dictionary<string, string>>(JsonUtil.SerializeObject(new OnetimeKeyApiRequest
                {
                    AppId = this.Preference.AppId,
                    SessionId = sessionId,
                    AuthId = authId,
                }))
            );
            var response = await httpClient.SendAsync(message, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    AppExceptionType.Auth,
                    errorCode: "CE02-0003-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(response));
            }
            var content = await response.GetContentJsonAsync<OnetimeKeyApiResponse>();

            this.Preference.ResponseValidatorDelegate?.EnsureOnetimeKeyApiResponseValidity(content);

            // Stored so that OnSsoUrlActivated can clear it after the SSO URL is used.
            this.LatestOnetimeId = content.OnetimeId;
            return this.LatestOnetimeId;
        }
        catch (AppException)
        {
            throw;
        }
        catch (Exception ex)
        {
            if (AppExceptionHandler.IsTimeoutException(ex))
            {
                throw new AppException(
                    title: "ネットワークエラー",
                    message: "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: null,
                    recoveryOption: "none",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
            else
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: "CE02-0003-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
        }
        finally
        {
            this.semaphore.Release();
        }
    }
    
    // ログアウトAPI
    public async Task LogoutAsync()
    {
        // Sends only the stored SessionId; AuthId is not part of the logout request.
        await LogoutAsync(this.SessionId);
    }

    public async Task LogoutAsync(string sessionId)
    {
        string url = StringUtil.CombineUrl(this.Preference.BaseUrl, "/appapi/logout");
        try
        {
            // クエリ発行は１件ずつに制御
            await this.semaphore.WaitAsync();

            this.Preference.EnsurePreferenceSetValidity();

            var httpClient = HttpClientFactory.GetHttpClient(url);
            var message = HttpRequestMessageFactory.CreatePostFormRequest(
                url,
                JsonUtil.DeserializeObject<Dictionary<string, string>>(JsonUtil.SerializeObject(
                    new LogoutApiRequest
                    {
                        AppId = this.Preference.AppId,
                        SessionId = sessionId,
                    }
                ))
            );
            var response = await httpClient.SendAsync(message, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    AppExceptionType.Auth,
                    errorCode: "CE02-0004-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromHttpResponse(response));
            }
            var content = await response.GetContentJsonAsync<LogoutApiResponse>();

            this.Preference.ResponseValidatorDelegate?.EnsureLogoutApiResponseValidity(content);

            // State is cleared only after a successful, validated response. Any failure leaves the
            // session in place.
            this.ClearSession();
        }
        catch (AppException)
        {
            throw;
        }
        catch (Exception ex)
        {
            if (AppExceptionHandler.IsTimeoutException(ex))
            {
                throw new AppException(
                    title: "ネットワークエラー",
                    message: "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: null,
                    recoveryOption: "none",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
            else
            {
                throw new AppException(
                    title: "認証エラー",
                    message: "大変申し訳ありません。エラーが発生しました。",
                    ex,
                    AppExceptionType.Auth,
                    errorCode: "CE02-0004-2100",
                    debugInfo: AppExceptionDebugInfoFactory.FromUrl(url));
            }
        }
        finally
        {
            this.semaphore.Release();
        }
    }

    // AppSSOのワンタイムURL作成
    public async Task<string> CreateSsoUrlAsync(string nextUrl)
    {
        try
        {
            // Stops two SSO URLs from being built at once. OnSsoUrlActivated also reads this
            // semaphore's count to tell when a build is in progress.
            await this.ssoSemaphore.WaitAsync();

            // Takes the other semaphore inside GetOnetimeKey. The two semaphores are separate, so
            // holding this one does not block it.
            var onetimeId = await this.GetOnetimeKey();

            if (TryUnwrapSsoNextUrl(nextUrl, out var deepestNextUrl))
            {
                nextUrl = deepestNextUrl;
            }
            this.LatestSsoNextUrl = nextUrl;
            // Built by concatenating BaseUrl with the path and the query string. LatestSsoNextUrl
            // holds the unwrapped target that OnSsoUrlActivated compares against.
            this.LatestSsoUrl = $"{this.Preference.BaseUrl}/appsso/sso?" + UriUtil.CreateQueryString(new Dictionary<string, string>
            {
                { "onetimeid", onetimeId },
                { "app_id", this.Preference.AppId },
                { "next", nextUrl},
            });
            
            return this.LatestSsoUrl;
        }
        finally
        {
            this.ssoSemaphore.Release();
        }
    }

    public bool TryUnwrapSsoNextUrl(string ssoUrl, out string nextUrl)
    {
        return TryUnwrapOnetimeId(ssoUrl, out _, out nextUrl);
    }

    public bool TryUnwrapOnetimeId(string ssoUrl, out string onetimeId, out string nextUrl)
    {
        try
        {
            // An ordinal prefix match against this instance's BaseUrl, so a URL on another host or
            // in different letter case is not treated as an SSO URL.
            if (!string.IsNullOrEmpty(ssoUrl) && ssoUrl.StartsWith($"{this.Preference.BaseUrl}/appsso/sso", StringComparison.Ordinal))
            {
                var queryParams = UriUtil.ParseQueryParameter(ssoUrl);
                if (queryParams.ContainsKey("onetimeid") && queryParams.ContainsKey("next"))
                {
                    onetimeId = queryParams["onetimeid"];
                    nextUrl = queryParams["next"];
                    // Both out values are set here even when next is relative, yet the method then
                    // returns false.
                    return Uri.TryCreate(nextUrl, UriKind.Absolute, out _);
                }
            }
            // Reached when the prefix does not match or when either query parameter is missing.
            onetimeId = null;
            nextUrl = null;
            return false;
        }
        catch (Exception)
        {
            onetimeId = null;
            nextUrl = null;
            return false;
        }
    }
    
    // AppSSOのワンタイムURL有効化の通知
    public void OnSsoUrlActivated(string url)
    {
        // While CreateSsoUrlAsync holds ssoSemaphore, this returns at once, so a URL still being
        // built is not cleared.
        if (this.ssoSemaphore.CurrentCount == 0)
        {
            return;
        }

        // AppSSOSessionも「セッション操作」なのでセマフォ
        try
        {
            // A blocking Wait, since this method is synchronous. It holds the calling thread until
            // any running HTTP call releases the semaphore.
            this.semaphore.Wait();

            // Clears only when the activated URL equals the stored next URL exactly (ordinal
            // comparison). Any other navigation leaves the one-time key in place.
            if (!string.IsNullOrEmpty(this.LatestSsoNextUrl) && string.Equals(url, this.LatestSsoNextUrl))
            {
                // モバAPIクライアント画面(maru bookshelf) と 学習管理画面の遷移時は、onetimekeyを更新検知ができない Workaround. 一度使ったonetimeidクリア
                this.LatestOnetimeId = string.Empty;
                this.LatestSsoUrl = string.Empty;
                this.LatestSsoNextUrl = string.Empty;
            }
        }
        finally
        {
            this.semaphore.Release();
        }
    }

    #endregion

    #region assets
    /// <summary>
    /// Each AuthApi gets its own preference instance. Its BaseUrl and AppId are read on every
    /// request, so they must be set before the first call.
    /// </summary>
    public AuthApiPreference Preference { get; private set; } = new AuthApiPreference();
    public string UserId { get; private set; } = string.Empty;
    public string SessionId { get; private set; } = string.Empty;
    public string AuthId { get; private set; } = string.Empty;
    #endregion
    #endregion
    #region private methods
    #endregion
    #region private props
    /// <summary>
    /// Null until ClearSession or OnSsoUrlActivated sets it; readers use IsNullOrEmpty for that
    /// reason.
    /// </summary>
    private string LatestOnetimeId;
    private string LatestSsoUrl;
    private string LatestSsoNextUrl;
    #endregion
    #region private field

    /// <summary>
    /// One permit: serializes the four HTTP calls and OnSsoUrlActivated.
    /// </summary>
    private readonly SemaphoreSlim semaphore = new(1, 1);
    /// <summary>
    /// One permit: held only by CreateSsoUrlAsync.
    /// </summary>
    private readonly SemaphoreSlim ssoSemaphore = new(1, 1);
    private readonly KzemiDebugger Debugger;
    #endregion
}
