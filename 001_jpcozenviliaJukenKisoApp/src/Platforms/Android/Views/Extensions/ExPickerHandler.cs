/*
 * Android picker handler that adds ExPicker padding and background visibility to the base picker
 * mapper. Each mapping runs when its property changes and reads the native MauiPicker from the
 * handler; creation, connection and disconnection just defer to the base handler.
 */
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.Views;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace jp.co.zenvilia.JukenKisoApp.Platforms.Android.Views.Extensions;

public class ExPickerHandler : PickerHandler
{
    public new static IPropertyMapper<ExPicker, ExPickerHandler> PropertyMapper = new PropertyMapper<ExPicker, ExPickerHandler>(PickerHandler.Mapper)
    {
        ["Padding"] = MapPadding,
        ["IsBackgroundVisible"] = MapIsBackgroundVisible,
    };

    protected static void MapPadding(ExPickerHandler handler, ExPicker view)
    {
        var nativePicker = handler?.PlatformView;
        var density = handler?.Context?.Resources?.DisplayMetrics;

        // A missing native view, element or display metrics skips the update instead of throwing.
        if (nativePicker is null || view is null || density is null)
        {
            return;
        }

        // Padding is scaled by the display density, as in the entry handler.
        nativePicker.SetPadding(
            Convert.ToInt32(Math.Round(density.Density * view.Padding.Left)),
            Convert.ToInt32(Math.Round(density.Density * view.Padding.Top)),
            Convert.ToInt32(Math.Round(density.Density * view.Padding.Right)),
            Convert.ToInt32(Math.Round(density.Density * view.Padding.Bottom)));
    }

    protected static void MapIsBackgroundVisible(ExPickerHandler handler, ExPicker view)
    {
        var nativePicker = handler?.PlatformView;

        if (nativePicker is null || view is null)
        {
            return;
        }

        // Only false changes anything, making the tint transparent; true leaves whatever tint the
        // picker has at that moment.
        if (!view.IsBackgroundVisible)
        {
            nativePicker.BackgroundTintList = global::Android.Content.Res.ColorStateList.ValueOf(global::Android.Graphics.Color.Transparent);
        }
    }

    /// <summary>
    /// Passing the extended mapper makes the framework use it for this handler instead of the base
    /// picker mapper.
    /// </summary>
    public ExPickerHandler() : base(PropertyMapper)
    {
    }

    protected override MauiPicker CreatePlatformView()
    {
        return base.CreatePlatformView();
    }

    protected override void ConnectHandler(MauiPicker platformView)
    {
        base.ConnectHandler(platformView);
    }

    protected override void DisconnectHandler(MauiPicker platformView)
    {
        base.DisconnectHandler(platformView);
    }
}
