#if ANDROID
using jp.co.zenvilia.JukenKisoApp.Platforms.Android.Services;
#else
using jp.co.zenvilia.JukenKisoApp.Services;
#endif

namespace jp.co.zenvilia.JukenKisoApp.Services;

public static class ServiceRegistry
{
    public static MauiAppBuilder ConfigureServices(this MauiAppBuilder builder)
    {
        builder.Services.AddSingleton<IDeviceInfoService, DeviceInfoService>();
        builder.Services.AddSingleton<ILoadingDialogService, LoadingDialogService>();
        builder.Services.AddSingleton<IInAppBrowserService, InAppBrowserService>();
        return builder;
    }
}
