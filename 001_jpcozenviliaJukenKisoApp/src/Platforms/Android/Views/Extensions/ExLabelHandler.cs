/*
 * Android label handler that turns ExLabel.AutoSizeText on or off by configuring the TextView's
 * uniform auto-sizing. The mapper extends the base label mapper, so every base mapping still runs
 * and an AutoSizeText change calls SetAutoSizeText.
 */
using Android.Content;
using Android.OS;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Handlers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Platforms.Android.Views.Extensions;

public class ExLabelHandler : LabelHandler
{
    public new static IPropertyMapper<ExLabel, ExLabelHandler> PropertyMapper = new PropertyMapper<ExLabel, ExLabelHandler>(LabelHandler.Mapper)
    {
        ["AutoSizeText"] = MapAutoSizeText,
    };

    /// <summary>
    /// AutoSize の更新
    /// </summary>
    protected static void MapAutoSizeText(ExLabelHandler handler, ExLabel view)
    {
        handler?.SetAutoSizeText();
    }

    public ExLabelHandler() : base(PropertyMapper)
    {
    }

    /// <summary>
    /// AutoSize 処理
    /// </summary>
    private void SetAutoSizeText()
    {
        if (VirtualView is ExLabel element)
        {
            if (element.AutoSizeText)
            {
                // The font size is the upper bound, floored to whole units: 14.7 gives sizes from
                // 1 to 14 in steps of 1, the last argument being TypedValue's dip unit.
                var maxTextSize = (int)Math.Floor(element.FontSize);
                int minTextSize = 1;

                PlatformView.SetAutoSizeTextTypeUniformWithConfiguration(
                    minTextSize,
                    maxTextSize,
                    1, // step granularity
                    1);
            } 
            else
            {
                PlatformView.SetAutoSizeTextTypeWithDefaults(AutoSizeTextType.None);
            }
        }
    }
}
