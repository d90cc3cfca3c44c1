/*
 * Declares a settings-list row that exposes an icon and a title as bindable properties, both
 * created without a default value or binding mode. The class holds no logic beyond these
 * declarations and the component initialisation.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
using System.Diagnostics.CodeAnalysis;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components
{
    public partial class SettingListItemView
    {
        public static readonly BindableProperty IconSourceProperty = Extensions.ExBindableProperty.Create<SettingListItemView, ImageSource>(nameof(IconSource));
        public static readonly BindableProperty TitleProperty = Extensions.ExBindableProperty.Create<SettingListItemView, string>(nameof(Title));

        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public SettingListItemView()
        {
            InitializeComponent();
        }
    }
}
