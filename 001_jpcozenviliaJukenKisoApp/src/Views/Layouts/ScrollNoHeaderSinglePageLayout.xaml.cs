/*
 * Code-behind for a headerless layout with content and footer slots. Content and Footer read and
 * write the Content of the markup's ContentArea and FooterArea elements, and ContentOverlay
 * exposes ContentGrid's child list.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollNoHeaderSinglePageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderFullPageLayout
    {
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
        public ScrollNoHeaderSinglePageLayout()
        {
            // Assigns the named markup elements; the properties above would hit null fields before
            // this runs.
            InitializeComponent();
        }
    }

}
