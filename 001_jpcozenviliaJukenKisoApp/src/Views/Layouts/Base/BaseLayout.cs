/*
 * Grid base for the page layouts, exposing its children as PageOverlay and adding a bindable
 * UseContentShadow flag that defaults to true.
 */
using System.Collections.Generic;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base
{
    public class BaseLayout : ExGrid
    {
        /// <summary>
        /// Returns the grid's live Children list, so additions here become grid children.
        /// </summary>
        public IList<Microsoft.Maui.IView> PageOverlay => base.Children;

        public static readonly Microsoft.Maui.Controls.BindableProperty UseContentShadowProperty = ExBindableProperty.Create<BaseLayout, bool>(nameof(UseContentShadow), defaultValue: true);
        public bool UseContentShadow
        {
            get { return (bool)GetValue(UseContentShadowProperty); }
            set { SetValue(UseContentShadowProperty, value); }
        }
    }
}
