/*
 * Builds the MAUI app around App by chaining registrations for the toolkit, plugins, image
 * loading, two fonts under short aliases, services, tabbed page workarounds and view extensions,
 * then building the host.
 */
using CommunityToolkit.Maui;

using FFImageLoading.Maui;

using Maui.FixesAndWorkarounds;

using Microsoft.Extensions.DependencyInjection;

using jp.co.zenvilia.JukenKisoApp.Services;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();

        // Each font is registered by file name and referenced elsewhere by the alias given second.
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .ConfigurePlugins()
            .UseFFImageLoading()
            .ConfigureFonts(fonts =>
            {
                // main
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");

                // bold
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
            })
            .ConfigureServices()
            .ConfigureTabbedPageWorkarounds()
            .ConfigureViewExtensions();

        return builder.Build();
    }
}
