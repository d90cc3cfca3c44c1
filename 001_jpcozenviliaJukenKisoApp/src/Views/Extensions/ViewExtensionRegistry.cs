#if ANDROID
using jp.co.zenvilia.JukenKisoApp.Platforms.Android.Views.Extensions;
#endif
using Microsoft.Maui.Hosting;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// View拡張登録用クラス
/// </summary>
public static class ViewExtensionRegistry
{
    /// <summary>
    /// View拡張登録
    /// </summary>
    /// <param name="builder">ビルダー</param>
    /// <returns>適用したビルダー</returns>
    public static MauiAppBuilder ConfigureViewExtensions(this MauiAppBuilder builder)
    {
        // Each Ex control is mapped to its platform handler here. A control missing from this list
        // falls back to the default handler of its base type, so hooks such as progress and
        // messages do not reach it.
        return builder.ConfigureMauiHandlers(handler =>
        {
#if ANDROID
            handler.AddHandler<ExEntry, ExEntryHandler>();
            handler.AddHandler<ExWebView, ExWebViewHandler>();
            handler.AddHandler<ExPicker, ExPickerHandler>();
            handler.AddHandler<ExSwitch, ExSwitchHandler>();
            handler.AddHandler<ExLabel, ExLabelHandler>();
#endif
        });

    }
}
