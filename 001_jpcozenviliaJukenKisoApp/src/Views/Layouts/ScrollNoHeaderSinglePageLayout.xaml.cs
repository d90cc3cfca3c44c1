using System.Diagnostics.CodeAnalysis;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollNoHeaderSinglePageLayout
    {
        /// <summary>
        /// Every field listed here must be assigned below, because the attribute tells the compiler
        /// they are non-null once this method returns. Each lookup depends on an x:Name in the
        /// XAML, so renaming an element there without renaming it here leaves that field null at
        /// runtime.
        /// </summary>
        [MemberNotNull(nameof(self), nameof(ContentGrid), nameof(ContentArea), nameof(FooterArea))]
        private void InitializeComponent()
        {
            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(ScrollNoHeaderSinglePageLayout));
            self = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderFullPageLayout>(this, "self");
            ContentGrid = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid>(this, "ContentGrid");
            ContentArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "ContentArea");
            FooterArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "FooterArea");
        }
    }
}
namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/Layouts/ScrollNoHeaderSinglePageLayout.xaml")]
    public partial class ScrollNoHeaderSinglePageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderFullPageLayout
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderFullPageLayout self;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid ContentGrid;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView ContentArea;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView FooterArea;

        /// <summary>
        /// The page's main content goes into the ContentArea view, which is separate from the
        /// footer area.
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
        /// Views added here become children of ContentGrid, so they stack over the content area and
        /// not over the whole page.
        /// </summary>
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollNoHeaderSinglePageLayout()
        {
            // Must run first, since the Content, Footer and ContentOverlay accessors dereference
            // fields that only this call assigns.
            InitializeComponent();
        }
    }

}
