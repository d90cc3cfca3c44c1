/*
 * Adds bindable footer settings to HeaderPageLayout's header ones: FooterHeightRequest defaulting
 * to 50 and FooterColor defaulting to white, both registered with FullPageLayout as declaring
 * type.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base
{
    public class FullPageLayout : HeaderPageLayout
    {
        /// <summary>
        /// The literal 50 becomes the double 50.0 because TPropertyType is given explicitly as
        /// double.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty FooterHeightRequestProperty = ExBindableProperty.Create<FullPageLayout, double>(nameof(FooterHeightRequest), defaultValue: 50);
        public double FooterHeightRequest
        {
            get { return (double)GetValue(FooterHeightRequestProperty); }
            set { SetValue(FooterHeightRequestProperty, value); }
        }

        public static readonly Microsoft.Maui.Controls.BindableProperty FooterColorProperty = ExBindableProperty.Create<FullPageLayout, Microsoft.Maui.Graphics.Color>(nameof(FooterColor), defaultValue: Microsoft.Maui.Graphics.Colors.White);
        public Microsoft.Maui.Graphics.Color FooterColor 
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(FooterColorProperty); }
            set { SetValue(FooterColorProperty, value); }
        }
    }
}
