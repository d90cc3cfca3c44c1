/*
 * Code-behind for a layout with header, content and footer slots. Each property reads and writes
 * the Content of HeaderArea, ContentArea or FooterArea from the markup, and ContentOverlay exposes
 * ContentGrid's child list.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollSinglePageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.FullPageLayout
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
        public Microsoft.Maui.Controls.View Footer
        {
            get => FooterArea.Content;
            set => FooterArea.Content = value;
        }
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollSinglePageLayout()
        {
            // Assigns the named markup elements; the slot properties would hit null fields before
            // this runs.
            InitializeComponent();
        }
    }

}
