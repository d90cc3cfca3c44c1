namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;

/// <summary>
/// デバッグログAPIのリクエスト
/// </summary>
public class DebugLogApiRequest
{
}
