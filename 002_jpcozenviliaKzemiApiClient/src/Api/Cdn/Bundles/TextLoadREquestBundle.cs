namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;

/// <summary>
/// テキストロードリクエストバンドルです。
/// </summary>
public class TextLoadRequestBundle
{
}
