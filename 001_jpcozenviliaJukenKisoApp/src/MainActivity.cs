/*
 * Android entry activity that takes launcher starts, custom-scheme links and verified https links.
 * On creation and on each new intent it records in the launch model how the app was opened, then
 * hands the intent to the Firebase helper. Creation also makes the status bar light, starts crash
 * and analytics reporting, asks for notification permission where needed and registers the
 * notification channel that Firebase messaging posts to.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using AndroidX.Core.Content;

using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Platform.Compatibility;

using Plugin.Firebase.CloudMessaging;

using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Platforms.Android.Utils;

using Application = Android.App.Application;
using Environment = Android.OS.Environment;
using Path = System.IO.Path;

namespace jp.co.zenvilia.JukenKisoApp;

/// <summary>
/// Single-task launch mode keeps one instance, so a link opened while the app is running arrives
/// through OnNewIntent rather than a new OnCreate; the listed configuration changes are handled
/// without recreating the activity.
/// </summary>
[Activity(
    Theme = "@style/Maui.SplashTheme",
    MainLauncher = true,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density,
    ScreenOrientation = ScreenOrientation.Portrait,
    LaunchMode = LaunchMode.SingleTask,
    Exported = true
)]
[IntentFilter(new[] { Intent.ActionView },
    DataScheme = "jp.co.zenvilia.jukenkisoapp",
    Categories = new[]
    {
        Intent.CategoryDefault,
        Intent.CategoryBrowsable
    })]
[IntentFilter(new[] { Intent.ActionView },
    DataScheme = "https",
    DataHost = "app-links.example",
    DataPathPrefix = "/op/juken-kiso/boot.html",
    AutoVerify = true,
    Categories = new[]
    {
        Intent.CategoryDefault,
        Intent.ActionView,
        Intent.CategoryBrowsable
    })]
public class MainActivity : MauiAppCompatActivity
{
    // See DataScheme="https" in the IntentFilter attribute above, indicating this activity will respond to https URLs.
    // See https://learn.microsoft.com/xamarin/android/platform/firebase-dynamic-links
    // See https://learn.microsoft.com/xamarin/essentials/app-links?tabs=android#app-lifecycle
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The launch URL is checked before extras, so a URL launch that also carries extras is
        // recorded as url_scheme; the null-forgiving operators rely on IsAppLaunchUrl having
        // accepted the value.
        if (AppLauncherModel.Instance.IsAppLaunchUrl(this.Intent?.Data?.ToString()))
        {
            AppLauncherModel.Instance.SetLaunchReferer("url_scheme", this.Intent!.Data!.ToString());
        }
        else if (this.Intent?.Extras != null)
        {
            // Any other intent with extras is taken as a notification launch, with no URL
            // recorded.
            AppLauncherModel.Instance.SetLaunchReferer("notification", null);
        }

        if (OperatingSystem.IsAndroidVersionAtLeast(21))
        {
            this.Window?.SetStatusBarColor(Android.Graphics.Color.White);
        }
        // On API 30 and above both this block and the next one run, setting light status bars
        // through the insets controller and through the older visibility flag.
        if (OperatingSystem.IsAndroidVersionAtLeast(30))
        {
            // Android 11 以降ではどうもスタイルで指定する手段がなくなっているようなので暫定対応
            IWindowInsetsController? isc = this.Window?.InsetsController;
            isc?.SetSystemBarsAppearance(
                (int)WindowInsetsControllerAppearance.LightStatusBars,
                (int)WindowInsetsControllerAppearance.LightStatusBars
                );
        }
        if (OperatingSystem.IsAndroidVersionAtLeast(23))
        {
            if (this.Window?.DecorView != null)
            {
                this.Window!.DecorView.SystemUiVisibility
                    = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
            }
        }

        Microsoft.AppCenter.AppCenter.Start("<appcenter-app-secret>",
                   typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

        // Posting notifications needs a runtime permission only from API 33, so older versions
        // skip the request.
        if (AndroidUtil.IsOverApiLv33_Tiramisu())
        {
            AndroidUtil.RequestPermission(this, new string[] { Android.Manifest.Permission.PostNotifications });
        }

        FirebaseUtil.OnNewIntent(this.Intent);

        // Notification channels exist only from API 26, so earlier versions create none.
        if (OperatingSystem.IsAndroidVersionAtLeast(26))
        {
            CreateNotificationChannel();
        }
    }

    protected override void OnNewIntent(Intent? intent)
    {
        base.OnNewIntent(intent);

        // Unlike OnCreate, an intent with extras but no launch URL sets no referer here.
        if (AppLauncherModel.Instance.IsAppLaunchUrl(intent?.Data?.ToString()))
        {
            AppLauncherModel.Instance.SetLaunchReferer("url_scheme", intent!.Data!.ToString());
        }

        FirebaseUtil.OnNewIntent(intent);
    }

    private void CreateNotificationChannel()
    {
        // The id is the package name plus ".general"; for example, a package "a.b" gives
        // "a.b.general".
        var channelId = PackageName + ".general";
        var notificationManager = (NotificationManager)GetSystemService(NotificationService)!;
        var channel = new NotificationChannel(channelId, "General", NotificationImportance.Default);

        notificationManager.CreateNotificationChannel(channel);

        // Firebase messaging is given the same id so its notifications post to this channel.
        FirebaseCloudMessagingImplementation.ChannelId = channelId;
        FirebaseCloudMessagingImplementation.SmallIconRef = 2131558402;
    }
}
