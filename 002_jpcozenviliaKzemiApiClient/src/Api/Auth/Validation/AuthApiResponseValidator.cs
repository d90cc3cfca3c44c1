/*
 * Turns the result code of each auth-related API response into an AppException, with one method
 * per API (login, session update, one-time key, logout), each switching over that API's own code
 * set. Any code without a case, including each 0000 success code, an unknown string or a null
 * ResultCode, leaves the method without throwing, and the caller goes on with the response. The
 * methods are virtual, so a subclass assigned to AuthApiPreference.ResponseValidatorDelegate can
 * change the mapping.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Codes;
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;
using jp.co.zenvilia.KzemiApiClient.Exceptions;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Validation;

/// <summary>
///  認証API結果バリデーター
/// </summary>
public class AuthApiResponseValidator
{
    /// <summary>
    /// 認証APIレスポンスのバリデーションを行う
    /// </summary>
    /// <param name="response">認証APIレスポンスモデル</param>
    /// <exception cref="AppException">アプリ例外</exception>
    public virtual void EnsureAuthApiResponseValidity(AuthApiResponse response)
    {
        // A null response throws NullReferenceException here before any mapping, while a null
        // ResultCode matches no case and simply returns.
        switch (response.ResultCode)
        {
            // The fourth argument is built from CE02, then the API number (0001 login, 0002
            // update, 0003 one-time key, 0004 logout), then the numeric part of the result code;
            // for example AUTH0002 gives CE02-0001-0002.
            case AuthApiResponseResultCode.AUTH_0001:
                throw new AppException("認証エラー", "入力内容に誤りがあります。もう一度お試し下さい。", AppExceptionType.Auth, "CE02-0001-0001", "none");
            case AuthApiResponseResultCode.AUTH_0002:
                throw new AppException("認証エラー", "アカウントがロックされています。しばらくしてから再度ログイン下さい。", AppExceptionType.Auth, "CE02-0001-0002", "none");
            // The codes from 1011 to 1100 share one generic message and differ only in their error
            // code, so they can be told apart in logs but not by the user.
            case AuthApiResponseResultCode.AUTH_1011:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0001-1011", "none");
            case AuthApiResponseResultCode.AUTH_1012:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0001-1012", "none");
            case AuthApiResponseResultCode.AUTH_1013:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0001-1013", "none");
            case AuthApiResponseResultCode.AUTH_1021:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0001-1021", "none");
            // AUTH1100 is the last mapped login code; AUTH0000 falls out of the switch and the
            // method returns normally.
            case AuthApiResponseResultCode.AUTH_1100:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0001-1100", "none");
        }
    }

    /// <summary>
    /// ログイン有効期間延長API（セッション情報更新API）レスポンスのバリデーションを行う
    /// </summary>
    /// <param name="response">認証APIレスポンスモデル</param>
    /// <exception cref="AppException">アプリ例外</exception>
    public virtual void EnsureUpdateApiResponseValidity(UpdateApiResponse response)
    {
        // Session update failures differ in the last argument: UPDATE0001 and UPDATE0002 pass
        // update_session, UPDATE0003 passes login, and the remaining codes pass none.
        switch (response.ResultCode)
        {
            case UpdateApiResponseResultCode.UPDATE_0001:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.Auth, "CE02-0002-0001", "update_session");
            case UpdateApiResponseResultCode.UPDATE_0002:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.Auth, "CE02-0002-0002", "update_session");
            // Same user message as the two cases above; only the error code and the final argument
            // differ.
            case UpdateApiResponseResultCode.UPDATE_0003:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.Auth, "CE02-0002-0003", "login");
            case UpdateApiResponseResultCode.UPDATE_1011:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0002-1011", "none");
            case UpdateApiResponseResultCode.UPDATE_1012:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0002-1012", "none");
            case UpdateApiResponseResultCode.UPDATE_1013:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0002-1013", "none");
            case UpdateApiResponseResultCode.UPDATE_1021:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0002-1021", "none");
            case UpdateApiResponseResultCode.UPDATE_1100:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0002-1100", "none");
        }
    }

    /// <summary>
    /// OnetimeKeyApiレスポンスのバリデーションを行う
    /// </summary>
    /// <param name="response">認証APIレスポンスモデル</param>
    /// <exception cref="AppException">アプリ例外</exception>
    public virtual void EnsureOnetimeKeyApiResponseValidity(OnetimeKeyApiResponse response)
    {
        // Mirrors the update mapping code for code, using section 0003 in the error codes;
        // ONETIME0001 and ONETIME0002 pass update_session and ONETIME0003 passes login.
        switch (response.ResultCode)
        {
            case OnetimeKeyApiResponseResultCode.ONETIME_0001:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.Auth, "CE02-0003-0001", "update_session");
            // Shares ONETIME0001's message, so only CE02-0003-0001 and CE02-0003-0002 separate the
            // two.
            case OnetimeKeyApiResponseResultCode.ONETIME_0002:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.Auth, "CE02-0003-0002", "update_session");
            case OnetimeKeyApiResponseResultCode.ONETIME_0003:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.Auth, "CE02-0003-0003", "login");
            case OnetimeKeyApiResponseResultCode.ONETIME_1011:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0003-1011", "none");
            case OnetimeKeyApiResponseResultCode.ONETIME_1012:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0003-1012", "none");
            case OnetimeKeyApiResponseResultCode.ONETIME_1013:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0003-1013", "none");
            case OnetimeKeyApiResponseResultCode.ONETIME_1021:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0003-1021", "none");
            case OnetimeKeyApiResponseResultCode.ONETIME_1100:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0003-1100", "none");
        }
    }

    /// <summary>
    ///  Logoutバリデーションを行う
    /// </summary>
    /// <param name="response">認証APIレスポンスモデル</param>
    /// <exception cref="AppException">アプリ例外</exception>
    public virtual void EnsureLogoutApiResponseValidity(LogoutApiResponse response)
    {
        // Logout has no 0002 or 0003 cases, so only six codes throw here.
        switch (response.ResultCode)
        {
            // This is the only case in the validator that passes AppExceptionType.None instead of
            // AppExceptionType.Auth, so a caller branching on the type sees it as None rather than
            // Auth.
            case LogoutApiResponseResultCode.LOGOUT_0001:
                throw new AppException("認証エラー", "認証期限が切れました。再度ログインしてください。", AppExceptionType.None, "CE02-0004-0001", "none");
            case LogoutApiResponseResultCode.LOGOUT_1011:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0004-1011", "none");
            case LogoutApiResponseResultCode.LOGOUT_1012:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0004-1012", "none");
            case LogoutApiResponseResultCode.LOGOUT_1013:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0004-1013", "none");
            case LogoutApiResponseResultCode.LOGOUT_1021:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0004-1021", "none");
            case LogoutApiResponseResultCode.LOGOUT_1100:
                throw new AppException("認証エラー", "大変申し訳ありません。エラーが発生しました。", AppExceptionType.Auth, "CE02-0004-1100", "none");
        }
    }
}
