/*
 * Wraps an inner Picker as a bindable component whose two-way Value string is kept in step with
 * the selected PickerValue. OnPropertyChanged syncs in both directions. A new Value or ItemSource
 * finds the item whose Value matches and selects it. A new SelectedItem writes its Value back out.
 * The inner picker's SelectedIndexChanged handler also copies SelectedItem.Value into Value, but
 * only while the view is enabled. Every one of these paths does nothing while ItemSource is null
 * or empty.
 */
using System.Runtime.CompilerServices;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components
{
    public partial class PickerView
    {
        public static readonly BindableProperty ItemSourceProperty = Extensions.ExBindableProperty.Create<PickerView, IList<PickerValue>>(nameof(ItemSource), null, BindingMode.OneWay);
        public static readonly BindableProperty TitleProperty = Extensions.ExBindableProperty.Create<PickerView, string>(nameof(Title), null, BindingMode.OneWay);
        public static readonly BindableProperty SelectedItemProperty = Extensions.ExBindableProperty.Create<PickerView, PickerValue>(nameof(SelectedItem), null, BindingMode.OneWay);

        /// <summary>
        /// Value is the only two-way link out of the picker and is matched against
        /// PickerValue.Value by ordinal string equality; Placeholder is declared two-way as well.
        /// </summary>
        public static readonly BindableProperty ValueProperty = Extensions.ExBindableProperty.Create<PickerView, string>(nameof(Value), null, BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty =Extensions.ExBindableProperty.Create<PickerView, string>(nameof(Placeholder), null, BindingMode.TwoWay);

        public IList<PickerValue>? ItemSource
        {
            get { return (IList<PickerValue>?)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }
        public string? Title
        {
            get { return (string?)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public PickerValue? SelectedItem
        {
            get { return (PickerValue)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public string? Value
        {
            get { return (string?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        public string? Placeholder
        {
            get { return (string?)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
        public PickerView()
        {
            InitializeComponent();
        }
        #region オーバーライド

        /// <summary>
        /// Hides rather than overrides Focus. The inner Picker is focused only when the call goes
        /// through a PickerView-typed reference; a call through a VisualElement reference runs only
        /// the base Focus.
        /// </summary>
        public new void Focus()
        {
            base.Focus();
            Picker.Focus();
        }
        #endregion

        #region private

        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Checking on both ItemSource and Value means the match is found whichever of the two
            // arrives last from bindings. Example: with items whose Values are "1" and "2",
            // setting Value to "2" selects the second item. The first match wins. A Value with no
            // match, or an empty one, leaves SelectedItem as it was.
            if (string.Equals(propertyName, ItemSourceProperty.PropertyName)
                || string.Equals(propertyName, ValueProperty.PropertyName))
            {
                if(!string.IsNullOrEmpty(Value))
                { 
                    if (ItemSource?.Count > 0)
                    { 
                        foreach(var item in ItemSource)
                        { 
                            if(string.Equals(item.Value, Value))
                            {
                                SelectedItem = item;
                                return;
                            }
                        }
                    }
                }
                return;
            }
            // A null SelectedItem clears Value, but only while ItemSource has items, so a
            // selection change against an empty list leaves Value untouched.
            if (string.Equals(propertyName, SelectedItemProperty.PropertyName)
                && ItemSource?.Count > 0)
            {
                if(SelectedItem != null)
                {
                    Value = SelectedItem.Value;
                }
                else
                {
                    Value = null;
                }
                return;
            }
        }
        
        /// <summary>
        /// Ignored while the view is disabled, so a change in the picker then pushes no new Value;
        /// it reads this view's SelectedItem, not the event's index.
        /// </summary>
        private void ExPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsEnabled)
            { 
                if (ItemSource?.Count > 0)
                { 
                    if(SelectedItem != null)
                    {
                        Value = SelectedItem.Value;
                    }
                    else
                    { 
                        Value = null;
                    }
                }
            }
        }

        #endregion

    }
}
