#if ANDROID
using jp.co.zenvilia.JukenKisoApp.Platforms.Android.Utils;
#endif
using jp.co.zenvilia.JukenKisoApp.Utils;

using Microsoft.Maui.LifecycleEvents;
using Plugin.Firebase.Auth;

namespace jp.co.zenvilia.JukenKisoApp.Services;

public static class PluginsRegistry
{
    public static MauiAppBuilder ConfigurePlugins(this MauiAppBuilder builder)
    {
        builder.UseUserDialogs();

#if ANDROID
        builder.ConfigureLifecycleEvents(events =>
        {
            // Firebase is set up on each Android activity OnCreate.
            events.AddAndroid(android => android.OnCreate((activity, _) =>
            {
                FirebaseUtil.Initialize(activity);
            }));
        });
#endif

        // The factory runs on first resolve, giving the plugin's shared auth instance.
        builder.Services.AddSingleton<IFirebaseAuth>(_ => CrossFirebaseAuth.Current);
        return builder;
    }
}
