/*
 * Presents a list of RadioValue items as a single-choice group whose two-way Value string holds
 * the chosen item's Value. Selection state lives on each item's IsSelected flag. A Value change
 * rewrites every item's flag, while a new ItemSource adopts the first item already flagged as
 * selected. A tap on an item's ExBorder sets Value from that border's RadioValue binding context,
 * and OnPropertyChanged then carries it back into the flags.
 */
using System.Runtime.CompilerServices;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components
{
    public partial class RadioGroupView : BaseComponent
    {
        public static readonly BindableProperty ItemSourceProperty = ExBindableProperty.Create<RadioGroupView, IList<RadioValue>>(nameof(ItemSource), null, BindingMode.OneWay);
        public static readonly BindableProperty ValueProperty = ExBindableProperty.Create<RadioGroupView, string>(nameof(Value), null, BindingMode.TwoWay);
        /// <summary>
        /// Spacing defaults to 12 and, unlike the other two properties, is created without an
        /// explicit binding mode.
        /// </summary>
        public static readonly BindableProperty SpacingProperty = ExBindableProperty.Create<RadioGroupView, double>(nameof(Spacing), 12);

        public IList<RadioValue>? ItemSource
        {
            get { return (IList<RadioValue>?)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }
        public string? Value
        {
            get { return (string?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Spacing
        {
            get { return (double)GetValue(SpacingProperty); }
            set { SetValue(SpacingProperty, value); }
        }

        public RadioGroupView()
        {
            InitializeComponent();

        }

        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (string.Equals(propertyName, ValueProperty.PropertyName))
            {
                if (ItemSource != null)
                {
                    foreach (RadioValue radioValue in ItemSource)
                    {
                        // Every item whose Value equals the new Value is flagged, so duplicate
                        // Values select several items. A null Value clears all flags except on
                        // items whose Value is also null.
                        radioValue.IsSelected = string.Equals(radioValue.Value, Value);
                    }
                }
            }
            else if (string.Equals(propertyName, ItemSourceProperty.PropertyName))
            {
                // Only the first pre-selected item counts. Assigning its Value re-enters this
                // method through the Value branch, which clears the flag on every item with a
                // different Value. If no item is flagged, Value keeps its old string and the new
                // items' flags are not updated from it.
                if (ItemSource?.Count > 0)
                {
                    foreach (RadioValue radioValue in ItemSource)
                    {
                        if (radioValue.IsSelected)
                        {
                            Value = radioValue.Value;
                            return;
                        }
                    }
                }
                return;
            }
        }
        #region listener


        /// <summary>
        /// Handles a tap on one item's border. Taps are ignored while disabled or when the sender
        /// is not an ExBorder bound to a RadioValue.
        /// </summary>
        private void RadioSelectItemView_Clicked(object sender, EventArgs e)
        {
            if(IsEnabled)
            {
                if (sender is ExBorder border)
                {
                    if (border.BindingContext is RadioValue radioValue)
                    {
                        Value = radioValue.Value;
                    }
                }
            }
        }
        #endregion
    }
}
