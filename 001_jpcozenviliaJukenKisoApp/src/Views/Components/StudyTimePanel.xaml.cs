/*
 * Declares a study-time panel with a title, a direction-visibility flag and a formatted time label
 * as bindable properties. The panel makes itself its own binding context, so bindings inside it
 * read these properties.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components
{
    public partial class StudyTimePanel
    {
        /// <summary>
        /// Title shows "Dummy" and IsShowDirection is true until a caller sets them.
        /// </summary>
        public static readonly BindableProperty TitleProperty = Extensions.ExBindableProperty.Create<StudyTimePanel, string>(nameof(Title), defaultValue: "Dummy");
        public static readonly BindableProperty IsShowDirectionProperty = Extensions.ExBindableProperty.Create<StudyTimePanel, bool>(nameof(IsShowDirection), defaultValue: true);
        /// <summary>
        /// The default FormattedString is constructed once, when the static field initializer runs,
        /// not once per panel.
        /// </summary>
        public static readonly BindableProperty StudyTimeLabelProperty = Extensions.ExBindableProperty.Create<StudyTimePanel, FormattedString>(nameof(StudyTimeLabel), defaultValue: new FormattedString());

        public string? Title
        {
            get { return (string?)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public bool IsShowDirection
        {
            get { return (bool)GetValue(IsShowDirectionProperty); }
            set { SetValue(IsShowDirectionProperty, value); }
        }

        public FormattedString? StudyTimeLabel
        {
            get { return (FormattedString?)GetValue(StudyTimeLabelProperty); }
            set { SetValue(StudyTimeLabelProperty, value); }
        }


        public StudyTimePanel()
        {
            InitializeComponent();
            // Bindings set on the panel from outside also resolve against the panel itself unless
            // they name a Source.
            BindingContext = this;
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
