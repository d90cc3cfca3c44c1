/*
 * Turns a log API response into an AppException of type Log when it carries a message or an error.
 * It returns normally otherwise, including for a null response.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Validation;

using jp.co.zenvilia.KzemiApiClient.Api.Log.Responses;
using jp.co.zenvilia.KzemiApiClient.Exceptions;

/// <summary>
/// LogApi応答に対する検証を定義するILogApiResponseValidationDelegate実装クラスです
/// </summary>
/// <remarks>
/// レスポンスを検証して問題ある場合には、AppExceptionを送出します。
/// ハンドリング実施すると、ユーザが操作できるようになってしまいますが、問題が発生していので操作を抑止させるために、シェアードエラーとして送出します。
/// </remarks>
public class LogApiResponseValidatorImpl : ILogApiResponseValidationDelegate
{
    /// <summary>
    /// レスポンスを検証して問題ある場合には、AppExceptionを送出します。
    /// </summary>
    /// <param name="response"></param>
    public void EnsureLogApiResponseValidity(LogApiResponse response)
    {
        // A top-level Message takes precedence over any error and is raised as a maintenance
        // notice with that text.
        if (!string.IsNullOrEmpty(response?.Message))
            throw new AppException(
                "メンテナンスのお知らせ",
                response.Message,
                AppExceptionType.Log,
                "SE13-0001-2100");

        // No error object means success.
        if (response?.Error == null)
            return;

        // Error.Message goes in the slot the other throws fill with a fixed code, and Error.Data
        // goes along as debug info.
        if (!string.IsNullOrEmpty(response?.Error?.Message))
            throw new AppException(
                "エラー",
                "大変申し訳ありません。エラーが発生しました。",
                AppExceptionType.Log,
                response.Error.Message,
                debugInfo: response?.Error?.Data);

        // An error object without a message falls back to a fixed code.
        throw new AppException(
            "エラー",
            "大変申し訳ありません。エラーが発生しました。",
            AppExceptionType.Log,
            "SE13-0001-1100",
            debugInfo: response?.Error?.Data);
    }
}
