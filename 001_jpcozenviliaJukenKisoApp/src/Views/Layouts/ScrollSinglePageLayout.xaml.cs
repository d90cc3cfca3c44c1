using System.Diagnostics.CodeAnalysis;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollSinglePageLayout
    {
        /// <summary>
        /// The compiler assumes all five fields are non-null after this call, so each one needs a
        /// matching x:Name in the XAML. ContentArea is looked up as an ExScrollView here, so the
        /// XAML element must be of that type.
        /// </summary>
        [MemberNotNull(nameof(self), nameof(HeaderArea), nameof(ContentGrid), nameof(ContentArea), nameof(FooterArea))]
        private void InitializeComponent()
        {
            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(ScrollSinglePageLayout));
            self = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.FullPageLayout>(this, "self");
            HeaderArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "HeaderArea");
            ContentGrid = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid>(this, "ContentGrid");
            ContentArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExScrollView>(this, "ContentArea");
            FooterArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "FooterArea");
        }
    }
}
namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/Layouts/ScrollSinglePageLayout.xaml")]
    public partial class ScrollSinglePageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.FullPageLayout
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.FullPageLayout self;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView HeaderArea;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid ContentGrid;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExScrollView ContentArea;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView FooterArea;

        /// <summary>
        /// Header goes into HeaderArea. Its height and colour bindings come from the
        /// HeaderPageLayout base.
        /// </summary>
        public Microsoft.Maui.Controls.View Header
        {
            get => HeaderArea.Content;
            set => HeaderArea.Content = value;
        }
        /// <summary>
        /// Content is placed inside the ExScrollView, so it scrolls independently of the header and
        /// footer.
        /// </summary>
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
        /// <summary>
        /// Children added here sit in ContentGrid over the scroll view and do not scroll with the
        /// content.
        /// </summary>
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollSinglePageLayout()
        {
            // Must run before any header, content, footer or overlay accessor is used, because
            // those fields stay null until it runs.
            InitializeComponent();
        }
    }

}
