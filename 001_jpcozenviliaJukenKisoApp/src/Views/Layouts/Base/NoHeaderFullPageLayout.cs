/*
 * Gives the headerless layout its own footer settings: FooterHeightRequest defaulting to 50 and
 * FooterColor defaulting to white, registered separately from FullPageLayout's same-named
 * properties because it does not inherit them.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base
{
    public class NoHeaderFullPageLayout : NoHeaderPageLayout
    {
        /// <summary>
        /// The literal 50 becomes the double 50.0 because TPropertyType is explicitly double.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty FooterHeightRequestProperty = ExBindableProperty.Create<NoHeaderFullPageLayout, double>(nameof(FooterHeightRequest), defaultValue: 50);
        public double FooterHeightRequest
        {
            get { return (double)GetValue(FooterHeightRequestProperty); }
            set { SetValue(FooterHeightRequestProperty, value); }
        }

        public static readonly Microsoft.Maui.Controls.BindableProperty FooterColorProperty = ExBindableProperty.Create<NoHeaderFullPageLayout, Microsoft.Maui.Graphics.Color>(nameof(FooterColor), defaultValue: Microsoft.Maui.Graphics.Colors.White);
        public Microsoft.Maui.Graphics.Color FooterColor 
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(FooterColorProperty); }
            set { SetValue(FooterColorProperty, value); }
        }
    }
}
