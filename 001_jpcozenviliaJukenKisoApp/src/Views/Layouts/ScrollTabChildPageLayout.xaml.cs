using System.Diagnostics.CodeAnalysis;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollTabChildPageLayout
    {

        /// <summary>
        /// The compiler assumes these four fields are non-null after this call, so each FindByName
        /// name must match an x:Name in the XAML.
        /// </summary>
        [MemberNotNull(nameof(self), nameof(HeaderArea), nameof(ContentGrid), nameof(ContentArea))]
        private void InitializeComponent()
        {
            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(ScrollTabChildPageLayout));
            self = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.HeaderPageLayout>(this, "self");
            HeaderArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "HeaderArea");
            ContentGrid = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid>(this, "ContentGrid");
            ContentArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "ContentArea");
        }
    }
}
namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/Layouts/ScrollTabChildPageLayout.xaml")]
    public partial class ScrollTabChildPageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.HeaderPageLayout
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.HeaderPageLayout self;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView HeaderArea;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid ContentGrid;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView ContentArea;

        /// <summary>
        /// Header is stored in HeaderArea. This tab-child layout has a header but no footer.
        /// </summary>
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
        /// <summary>
        /// Views added here become ContentGrid children and are layered over the content region.
        /// </summary>
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollTabChildPageLayout()
        {
            InitializeComponent();
        }
    }

}
