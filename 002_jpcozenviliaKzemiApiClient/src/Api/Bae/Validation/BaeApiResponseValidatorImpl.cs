/*
 * Checks one BAE response and throws an AppException of type None carrying the response's Message
 * when that Message is non-empty; a null or empty Message passes.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Validation;

using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Exceptions;

/// <summary>
/// BAEAPI応答に対する検証を定義するIBaeApiResponseValidationDelegate実装クラスです
/// </summary>
/// <remarks>
/// レスポンスを検証して問題ある場合には、AppExceptionを送出します。
/// </remarks>
public class BaeApiResponseValidatorImpl : IBaeApiResponseValidationDelegate
{
    /// <summary>
    /// レスポンスを検証して問題ある場合には、AppExceptionを送出します。
    /// </summary>
    /// <param name="response"></param>
    public void EnsureBaeApiResponseValidity(BaeApiResponseBase response)
    {
        // response is dereferenced directly, so a null response throws NullReferenceException
        // here.
        if (!string.IsNullOrEmpty(response.Message))
            throw new AppException(response.Message, AppExceptionType.None);
    }
}
