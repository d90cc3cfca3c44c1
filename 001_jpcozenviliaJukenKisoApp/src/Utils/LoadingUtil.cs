/*
 * Wraps the user dialogs library: registers it with app-wide alert and toast defaults, and offers
 * static helpers for the loading indicator and a dark translucent toast.
 */
using Controls.UserDialogs.Maui;
using Colors = Microsoft.Maui.Graphics.Colors;
using Color = Microsoft.Maui.Graphics.Color;

namespace jp.co.zenvilia.JukenKisoApp.Utils;

public static class LoadingUtil
{
    public static MauiAppBuilder UseUserDialogs(this MauiAppBuilder builder)
    {
        return builder.UseUserDialogs(() =>
        {
            AlertConfig.DefaultBackgroundColor = Colors.White;
            ToastConfig.DefaultCornerRadius = 20;
        });
    }

    public static void ShowLoading(string? message = null) 
    {
        // A null message falls back to the default Japanese loading text.
        UserDialogs.Instance.ShowLoading(message ?? "読み込み中...");
    }

    public static void HideLoading() 
    {
        UserDialogs.Instance.HideHud();
    }

    public static void ShowToast(string message, ToastPosition position = default, int durationMillisec = 2000, string? icon = null)
    {
        // Corner radius 12 here overrides the default of 20 set at registration; duration defaults
        // to 2000 ms.
        UserDialogs.Instance.ShowToast(new ToastConfig
        {
            Message = message,
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.75),
            MessageColor = Colors.White,
            Position = position,
            Icon = icon,
            CornerRadius = 12,
            Duration = TimeSpan.FromMilliseconds(durationMillisec)
        });
    }
}
