using System.Diagnostics.CodeAnalysis;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    public partial class ScrollNoHeaderTabChildPageLayout
    {
        /// <summary>
        /// The compiler treats these three fields as non-null after this call. Each FindByName name
        /// has to match an x:Name in the XAML, or the field is left null.
        /// </summary>
        [MemberNotNull(nameof(self), nameof(ContentGrid), nameof(ContentArea))]
        private void InitializeComponent()
        {
            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(ScrollNoHeaderTabChildPageLayout));
            self = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderPageLayout>(this, "self");
            ContentGrid = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid>(this, "ContentGrid");
            ContentArea = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView>(this, "ContentArea");
        }
    }
}
namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/Layouts/ScrollNoHeaderTabChildPageLayout.xaml")]
    public partial class ScrollNoHeaderTabChildPageLayout : global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderPageLayout
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base.NoHeaderPageLayout self;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExGrid ContentGrid;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private global::jp.co.zenvilia.JukenKisoApp.Views.Extensions.ExContentView ContentArea;

        /// <summary>
        /// Content is stored in ContentArea, so reading it before InitializeComponent has run would
        /// throw.
        /// </summary>
        public Microsoft.Maui.Controls.View Content
        {
            get => ContentArea.Content;
            set => ContentArea.Content = value;
        }
        /// <summary>
        /// Overlay views join ContentGrid's children, so they sit over the content region only;
        /// this page layout has no footer.
        /// </summary>
        public System.Collections.Generic.IList<Microsoft.Maui.IView> ContentOverlay => ContentGrid.Children;
        public ScrollNoHeaderTabChildPageLayout()
        {
            InitializeComponent();
        }
    }

}
