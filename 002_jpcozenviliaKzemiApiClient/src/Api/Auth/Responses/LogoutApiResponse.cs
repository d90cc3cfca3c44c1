namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;

/// <summary>
/// Logoutの結果モデル
/// </summary>
public class LogoutApiResponse : AuthApiResponseBase
{
}
