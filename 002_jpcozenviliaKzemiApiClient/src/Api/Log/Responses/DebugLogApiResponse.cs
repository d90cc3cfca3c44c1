namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Responses;

/// <summary>
/// デバッグログの応答
/// </summary>
public class DebugLogApiResponse
{
}
