/*
 * Declares what a request bundle for the Bae API provides: checking its parameters with a response
 * validation delegate, handing out the request model, and taking back the response JSON and a
 * member ID.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Validation;
using jp.co.zenvilia.KzemiApiClient.Models.Bundles;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles;

public interface IBaeApiRequestBundle : IRequestBundle
{
    /// <summary>
    ///  バンドルからリクエストパラメータにバリデーションを行い取得する
    /// </summary>
    void Validate(IBaeApiResponseValidationDelegate validator);

    /// <summary>
    /// リクエストモデルを取得する
    /// </summary>
    /// <returns>リクエストモデル</returns>
    BaeApiRequestBase GetRequest();

    /// <summary>
    /// Takes the response body as raw JSON text; how it is parsed is left to each implementation.
    /// </summary>
    void SetResponse(string responseJson);

    /// <summary>
    /// メンバーIDを保存する
    /// </summary>
    /// <param name="memberId">メンバーID</param>
    void SetMemberId(string memberId);
}
