/*
 * Code-behind for a layout with header and content slots and no footer: Header and Content forward
 * to HeaderArea and ContentArea, and ContentOverlay exposes ContentGrid's child list.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollTabChildPageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.HeaderPageLayout
    {
        public Microsoft.Maui.Controls.View Header
        {
            get => HeaderArea.Content;
            set => HeaderArea.Content = value;
        }
        public Microsoft.Maui.Controls.View Content
        {
            get => ContentArea.Content;
            set => ContentArea.Content = value;
        }
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollTabChildPageLayout()
        {
            // Assigns the named markup elements that every property above relies on.
            InitializeComponent();
        }
    }

}
