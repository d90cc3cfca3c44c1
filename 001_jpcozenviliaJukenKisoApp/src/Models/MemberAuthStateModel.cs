/*
 * Keeps the signed-in member's authentication state in one lazily created instance, wrapping
 * KzemiApi.Auth and persisting its member, session and auth ids through SecureStorageManager.
 * LoginAsync, UpdateAuthSessionAsync, LogoutAsync and CheckApprovalAsync each wait on one shared
 * SemaphoreSlim, so their steps do not interleave with each other. The session refresh first
 * restores stored ids into the API client when it holds no session, then refreshes the session and
 * writes the new ids back. Logout ends the server session, then erases the stored ids, then resets
 * this and other models and data managers, each step under its own hold of the lock.
 * CheckApprovalAsync fills Line and Grade from the first approval setting whose date window
 * contains the business date and whose URL answers with a success status.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Http;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Net.Http;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// userのログイン情報を管理するModel
    /// </summary>
    public class MemberAuthStateModel : BaseModel
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        private static MemberAuthStateModel singletonInstance;

        /// <summary>
        /// Created on first read and reused afterwards, so every caller shares Line, Grade and the
        /// semaphore below.
        /// </summary>
        public static MemberAuthStateModel Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new MemberAuthStateModel();
                }
                return singletonInstance;
            }
        }

        /// <summary>
        /// ロック
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// 勉強ナビ限定会員申し込み申請中線
        /// </summary>
        public string Line { get; private set; } = string.Empty;

        /// <summary>
        /// 勉強ナビ限定会員申し込み申請中学年
        /// </summary>
        public string Grade { get; private set; } = string.Empty;

        /// <summary>
        /// シングルトンパターンのためコンストラクタを隠蔽する
        /// </summary>
        private MemberAuthStateModel()
        {
        }

        /// <summary>
        /// 勉強ナビ限定会員番号
        /// </summary>
        public string MemberId
        {
            get
            {
                // Read live from the API client rather than stored here, so it follows whatever
                // session KzemiApi.Auth holds, including after RestoreSession or ClearSession.
                return KzemiApi.Auth.UserId;
            }
        }

        /// <summary>
        /// 認証セッションを更新
        /// </summary>
        /// <param name="throwIfError">エラーの場合に例外を返すフラグ</param>
        /// <returns>true:成功、false:失敗</returns>
        /// <exception cref="NotSupportedException">未知のAppExceptionTypeの場合</exception>
        public async Task<bool> UpdateAuthSessionAsync(bool throwIfError = true)
        {
            try
            {
                // Waits for the single slot of the shared semaphore; the finally block releases it
                // on every exit, including the early throw and the return.
                await semaphore.WaitAsync();

                // Stored ids are loaded and restored only when the API client has no session in
                // memory; an existing in-memory session is refreshed as it is.
                if(!KzemiApi.Auth.HasSession)
                {
                    // 認証セッションが無い場合取得。
                    await DataManagerLoader.LoadParallel(
                        SecureStorageManager.Instance);

                    // Both the session id and the auth id must be present, while the member id is
                    // not checked. The AppException raised here goes through the catch below, so
                    // with throwIfError false the caller just gets false.
                    if (string.IsNullOrEmpty(SecureStorageManager.Instance.SessionId) ||
                        string.IsNullOrEmpty(SecureStorageManager.Instance.AuthId))
                    {
                        // 自動ログインに必要な情報が揃っていない場合
                        throw new AppException(
                            "認証エラー",
                            "認証期限が切れました。再度ログインしてください。",
                            AppExceptionType.Warning,
                            "AE01-0001-0001",
                            "login");
                    }
                    // 自動ログインに必要情報をセット
                    KzemiApi.Auth.RestoreSession(
                        SecureStorageManager.Instance.MemberId,
                        SecureStorageManager.Instance.SessionId,
                        SecureStorageManager.Instance.AuthId);
                }

                CheckNetwork(true);
                // The ids saved next are read back from KzemiApi.Auth after this call, so whatever
                // values the refresh leaves in the client are what get stored.
                await KzemiApi.Auth.UpdateSessionAsync();

                // ローカル保存
                SecureStorageManager.Instance.MemberId = KzemiApi.Auth.UserId;
                SecureStorageManager.Instance.SessionId = KzemiApi.Auth.SessionId;
                SecureStorageManager.Instance.AuthId = KzemiApi.Auth.AuthId;
                // Persisting the refreshed ids is what lets a later call with no in-memory session
                // restore them in the branch above.
                await DataManagerLoader.SaveParallel(
                    SecureStorageManager.Instance);

                return true;
            }
            catch (Exception)
            {
                // Any exception is rethrown unchanged when throwIfError is true, which is the
                // default. Otherwise it is swallowed without tracking and reported only as false.
                if (throwIfError)
                {
                    throw;
                }
                return false;
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="memberId">勉強ナビ限定会員番号</param>
        /// <param name="password">パスワード</param>
        /// <param name="autoLogin">自動ログインのフラグ</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException">未知のAppExceptionTypeの場合</exception>
        public async Task LoginAsync(string memberId, string password, bool autoLogin = true)
        {
            try
            {
                await semaphore.WaitAsync();

                // バリデーション
                if (string.IsNullOrEmpty(memberId) ||
                    string.IsNullOrEmpty(password) ||
                    !KzemiApi.Auth.IsValidUserName(memberId) ||
                    !KzemiApi.Auth.IsValidPassword(password))
                {
                    // Empty values, or ones the API client rejects as malformed, fail here before
                    // any network access, with one combined message for both fields. LoginAsync
                    // has no catch, so this and any later failure reach the caller after the lock
                    // is released.
                    throw new AppException(
                        string.Format("{0}の入力形式が間違っています。", "会員番号またはパスワード"),
                        AppExceptionType.Warning,
                        "AE01-0002-0001");
                }

                CheckNetwork(true);
                // ログイン
                await KzemiApi.Auth.LoginAsync(memberId, password, true);

                // The login call passes true as its third argument whatever autoLogin is.
                // autoLogin only decides whether the new ids are written to secure storage; with
                // false nothing new is stored, so a later restore depends on whatever was saved
                // before.
                if (autoLogin)
                {
                    // ローカル保存
                    SecureStorageManager.Instance.MemberId = KzemiApi.Auth.UserId;
                    SecureStorageManager.Instance.SessionId = KzemiApi.Auth.SessionId;
                    SecureStorageManager.Instance.AuthId = KzemiApi.Auth.AuthId;
                    await DataManagerLoader.SaveParallel(
                        SecureStorageManager.Instance);
                }
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// ログアウト処理を行う
        /// </summary>
        /// <param name="throwIfError">エラーの場合に例外を返すフラグ</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException">未知のAppExceptionTypeの場合</exception>
        public async Task LogoutAsync(bool throwIfError = false)
        {
            try
            {
                await semaphore.WaitAsync();

                CheckNetwork(true);

                // ログアウト
                await KzemiApi.Auth.LogoutAsync();
            }
            catch (Exception e)
            {
                // throwIfError defaults to false here. When it is true, the finally below still
                // clears the in-memory session, but the two clean-up steps after this block are
                // skipped.
                if (throwIfError)
                {
                    throw;
                }
                AppCenterUtil.TrackError(e);
            }
            finally
            {
                // Runs whether or not the server logout or the check before it succeeded, so the
                // client drops its session locally in every case.
                KzemiApi.Auth.ClearSession();
                semaphore.Release();
            }

            // Each clean-up step takes and releases the lock on its own and catches its own
            // errors. With throwIfError false, a failure is tracked and the next step still runs.
            try
            {
                await semaphore.WaitAsync();
                // Erases the stored ids, so UpdateAuthSessionAsync finds nothing to restore and
                // raises its login-required error.
                await ClearStoredAuthSession();
            }
            catch (Exception e)
            {
                if (throwIfError)
                {
                    throw;
                }
                AppCenterUtil.TrackError(e);
            }
            finally
            {
                semaphore.Release();
            }

            try
            {
                await semaphore.WaitAsync();
                ClearCurrentSession();
            }
            catch (Exception e)
            {
                if (throwIfError)
                {
                    throw;
                }
                AppCenterUtil.TrackError(e);
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Sets the three stored ids to null and saves them; LogoutAsync calls it while already
        /// holding the semaphore.
        /// </summary>
        private async Task ClearStoredAuthSession()
        {
            SecureStorageManager.Instance.MemberId = null;
            SecureStorageManager.Instance.SessionId = null;
            SecureStorageManager.Instance.AuthId = null;
            await DataManagerLoader.SaveParallel(
                SecureStorageManager.Instance);
        }

        /// <summary>
        /// Resets this model through Clear, then the other model singletons, then hands the data
        /// managers to DataManagerLoader.Clear. SecureStorageManager is among them even though its
        /// ids were already nulled and saved by the previous logout step.
        /// </summary>
        private void ClearCurrentSession()
        {
            Clear();
            AppStateModel.Instance.Clear();
            UserSettingModel.Instance.Clear();
            StudyCastModel.Instance.Clear();
            HomeModel.Instance.Clear();

            DataManagerLoader.Clear(
                AppConfigManager.Instance,
                CoursesMasterManager.Instance,
                DisplayItemMasterManager.Instance,
                EvaluationCriteriaManager.Instance,
                ExamSearchUnivMasterManager.Instance,
                HistoryDataManager.Instance,
                HomeInfoManager.Instance,
                NoticeConfigManager.Instance,
                SecureStorageManager.Instance,
                StudyMethodConfigManager.Instance,
                SubunitInfoManager.Instance,
                SubunitResultManager.Instance,
                TermsOfUseConfigManager.Instance,
                UnitsMasterManager.Instance,
                UserInfoManager.Instance,
                UserSettingManager.Instance);
        }

        /// <summary>
        /// 申請中かを行う
        /// </summary>
        /// <returns>true：申請中線上表示、false：通常表示</returns>
        public async Task<bool> CheckApprovalAsync()
        {
            try
            {
                await semaphore.WaitAsync();

                // 設定を確認するため最新業務日を取得
                await AppStateModel.Instance.UpdateBizDateAsync(false);

                // 申請中か確認するため、設定を取得
                List<AppConfigVersionApproval>? approvals = AppConfigManager.Instance.TargetVersion?.Approval;
                // 業務日
                DateTime defbizDate = AppStateModel.Instance.BizDate;
                // A missing target version or approval list gives null, and the lifted comparison
                // is then false, so the method returns false without sending any request.
                if (approvals?.Count > 0)
                {
                    // Entries are tried in list order, and the first one that passes both the date
                    // check and the request wins.
                    for (int i = 0; i < approvals.Count; i++)
                    {
                        // Both From and To must parse or the entry is skipped. The window is
                        // inclusive at both ends, so a business date equal to From or To counts as
                        // inside.
                        AppConfigVersionApproval appConfig = approvals[i];
                        // 設定から利用できる日時を変換
                        if(DateTimeUtil.TryParse(appConfig.From, out DateTime datefrom) && DateTimeUtil.TryParse(appConfig.To, out DateTime dateTo))
                        {
                            // 業務日が設定時間内の場合、URLアクセス
                            if (defbizDate >= datefrom && dateTo >= defbizDate)
                            {
                                // URLをアクセス、validを取得。
                                var httpClient = HttpClientFactory.GetHttpClient(appConfig.Url, true);
                                // The HttpClient is obtained for the entry's plain URL, but the
                                // request goes to the SSO URL that the API client builds from it.
                                var request = HttpRequestMessageFactory.CreateGetRequest(
                                    await KzemiApi.Auth.CreateSsoUrlAsync(appConfig.Url), null, null, true);
                                // Only the status code matters, so the call returns once headers
                                // arrive and the body is never read.
                                var httpResponse = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                                // A non-success status moves on to the next entry. Line and Grade
                                // are not reset at the start, so on a false result they keep any
                                // values set earlier.
                                if (httpResponse.IsSuccessStatusCode)
                                {
                                    Line = appConfig.Line;
                                    Grade = appConfig.Grade;
                                    // 設定値を取得したのでループを止める
                                    return true;
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any failure, including the business-date update or the request, is tracked and
                // reported as false, so this method never throws to its caller.
                AppCenterUtil.TrackError(ex);
                return false;
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// 全ての値をクリア
        /// </summary>
        public void Clear()
        {
            // Does not wait on the semaphore, which lets ClearCurrentSession call it while
            // LogoutAsync already holds the lock.
            Line = string.Empty;
            Grade = string.Empty;
        }
    }
}
