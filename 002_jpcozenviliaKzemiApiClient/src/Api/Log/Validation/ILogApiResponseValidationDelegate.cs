namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Validation;

using jp.co.zenvilia.KzemiApiClient.Api.Log.Responses;

/// <summary>
/// LogApi応答に対する検証を定義するインターフェースです
/// </summary>
public interface ILogApiResponseValidationDelegate
{
    /// <summary>
    /// レスポンスを検証して問題ある場合には、AppExceptionを送出します。
    /// </summary>
    /// <param name="response">レスポンス</param>
    void EnsureLogApiResponseValidity(LogApiResponse response);
}
