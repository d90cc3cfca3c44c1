namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;

/// <summary>
/// xmlロードリクエストバンドルです。
/// </summary>
public class XmlLoadRequestBundle
{
}
