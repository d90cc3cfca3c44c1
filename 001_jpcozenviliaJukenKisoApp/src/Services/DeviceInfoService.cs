#if !ANDROID
namespace jp.co.zenvilia.JukenKisoApp.Services;

/// <summary>
/// Android 以外の端末情報サービス（Android は Platforms.Android.Services の実装を使う）
/// </summary>
public class DeviceInfoService : IDeviceInfoService
{
}
#endif
