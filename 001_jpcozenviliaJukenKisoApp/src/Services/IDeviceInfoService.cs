namespace jp.co.zenvilia.JukenKisoApp.Services;

/// <summary>
/// プラットフォーム固有の端末情報を提供するサービス
/// </summary>
public interface IDeviceInfoService
{
}
