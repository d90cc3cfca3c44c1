namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Validation;

using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

/// <summary>
/// BAEAPI応答に対する検証を定義するインターフェースです
/// </summary>
public interface IBaeApiResponseValidationDelegate
{
    /// <summary>
    /// レスポンスを検証して問題ある場合には、AppExceptionを送出します。
    /// </summary>
    /// <param name="response">レスポンス</param>
    void EnsureBaeApiResponseValidity(BaeApiResponseBase response);
}
