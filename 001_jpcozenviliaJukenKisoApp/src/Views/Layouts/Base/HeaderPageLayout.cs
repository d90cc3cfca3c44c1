/*
 * Adds bindable header settings to BaseLayout: HeaderHeightRequest defaulting to 44 and
 * HeaderColor defaulting to white, registered with HeaderPageLayout as declaring type and
 * inherited by FullPageLayout.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base
{
    public class HeaderPageLayout : BaseLayout
    {
        /// <summary>
        /// The literal 44 becomes the double 44.0 because TPropertyType is given explicitly as
        /// double.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty HeaderHeightRequestProperty = ExBindableProperty.Create<HeaderPageLayout, double>(nameof(HeaderHeightRequest), defaultValue: 44);
        public double HeaderHeightRequest
        {
            get { return (double)GetValue(HeaderHeightRequestProperty); }
            set { SetValue(HeaderHeightRequestProperty, value); }
        }

        public static readonly Microsoft.Maui.Controls.BindableProperty HeaderColorProperty = ExBindableProperty.Create<HeaderPageLayout, Microsoft.Maui.Graphics.Color>(nameof(HeaderColor), defaultValue: Microsoft.Maui.Graphics.Colors.White);
        public Microsoft.Maui.Graphics.Color HeaderColor 
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(HeaderColorProperty); }
            set { SetValue(HeaderColorProperty, value); }
        }
    }
}
