/*
 * Code-behind for a headerless layout with one content slot: Content forwards to
 * ContentArea.Content, and ContentOverlay exposes ContentGrid's live child list.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollNoHeaderTabChildPageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderPageLayout
    {
        public Microsoft.Maui.Controls.View Content
        {
            get => ContentArea.Content;
            set => ContentArea.Content = value;
        }
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollNoHeaderTabChildPageLayout()
        {
            // The named elements used above are assigned only once this has run.
            InitializeComponent();
        }
    }

}
