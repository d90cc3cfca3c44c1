/*
 * Android switch handler that colours an ExSwitch's track by checked state and swaps its thumb
 * colour with the toggle. Track colours are set once on connect as a ColorStateList. The thumb is
 * handled by writing OnThumbColor or OffThumbColor into the element's ThumbColor at connect and
 * again on each IsToggled update, leaving the base handler to draw it.
 */
using Android.Graphics;
using Android.Content.Res;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Handlers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Platforms.Android.Views.Extensions;

public class ExSwitchHandler : SwitchHandler
{
    protected override SwitchCompat CreatePlatformView()
    {
        return base.CreatePlatformView();
    }

    protected override void ConnectHandler(SwitchCompat platformView)
    {
        base.ConnectHandler(platformView);

        if (VirtualView != null)
        {
            if (VirtualView is ExSwitch element)
            {
                SetTrackColor(element, platformView);
                SetThumbColor(element);
            }
        }
    }

    protected override void DisconnectHandler(SwitchCompat platformView)
    {
        base.DisconnectHandler(platformView);
    }

    public override void UpdateValue(string property)
    {
        base.UpdateValue(property);

        // UpdateValue runs for every mapped property, so this filter limits the thumb swap to
        // toggle changes.
        if (property.Equals(Microsoft.Maui.Controls.Switch.IsToggledProperty.PropertyName))
        {
            if (VirtualView != null)
            {
                if (VirtualView is ExSwitch element)
                {
                    SetThumbColor(element);
                }
            }
        }
    }

    private void SetTrackColor(ExSwitch exSwitch, SwitchCompat platformView)
    {
        // Track
        var onBackColor = global::Android.Graphics.Color.LightGray;
        var offBackColor = global::Android.Graphics.Color.LightGray;
        // A null colour keeps the light grey default; others go through a hex string to become an
        // Android colour.
        if (exSwitch.OnBackColor != null)
        {
            onBackColor = global::Android.Graphics.Color.ParseColor(exSwitch.OnBackColor.ToHex());
        }
        if (exSwitch.OffBackColor != null)
        {
            offBackColor = global::Android.Graphics.Color.ParseColor(exSwitch.OffBackColor.ToHex());
        }
        // Android uses the first matching state set, so the checked entry must come before the
        // empty set, which matches any state and supplies the unchecked colour.
        platformView.TrackTintList = new ColorStateList(
            new int[][] {
                new int[] { global::Android.Resource.Attribute.StateChecked },
                new int[] { }
            },
            new int[] {
                (int)onBackColor,
                (int)offBackColor
            }
        );
    }

    private void SetThumbColor(ExSwitch exSwitch)
    {
        if (exSwitch.IsToggled)
        {
            exSwitch.ThumbColor = exSwitch.OnThumbColor;
        }
        else
        {
            exSwitch.ThumbColor = exSwitch.OffThumbColor;
        }
    }
}
