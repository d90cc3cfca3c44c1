/*
 * Builds MAUI BindableProperty instances from strongly typed callbacks. The non-generic Create
 * wraps each typed delegate in an untyped BindableProperty delegate that casts the bindable to
 * TBindable and values to TPropertyType. It then registers the property with typeof(TPropertyType)
 * as return type and typeof(TBindable) as declaring type. ExBindableProperty<TBindable> fixes the
 * owner type once and forwards every argument unchanged to that method.
 */
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions
{
    /// <summary>
    /// Lets a caller name the owner type once, as
    /// ExBindableProperty&lt;ExClickableBorder&gt;.Create&lt;ICommand&gt;(...), supplying only the
    /// property type per call.
    /// </summary>
    public static class ExBindableProperty<TBindable>
        where TBindable : BindableObject
    {
        public static BindableProperty Create<TPropertyType>(string propertyName,
            TPropertyType defaultValue = default,
            BindingMode defaultBindingMode = BindingMode.OneWay,
            ExBindableProperty.ValidateValueDelegate<TBindable, TPropertyType> validateValue = null,
            ExBindableProperty.BindingPropertyChangedDelegate<TBindable, TPropertyType> propertyChanged = null,
            ExBindableProperty.BindingPropertyChangingDelegate<TBindable, TPropertyType> propertyChanging = null,
            ExBindableProperty.CoerceValueDelegate<TBindable, TPropertyType> coerceValue = null,
            ExBindableProperty.CreateDefaultValueDelegate<TBindable, TPropertyType> defaultValueCreator = null)
        {
            // TBindable and TPropertyType are inferred from the typed delegate parameter types,
            // even when every delegate argument is null.
            return ExBindableProperty.Create(propertyName, defaultValue, defaultBindingMode,
                validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }
    }

    public static class ExBindableProperty
    {
        /// <summary>
        /// Typed counterparts of BindableProperty's callback delegates, receiving the owner already
        /// cast to TBindable and values already cast to TPropertyType.
        /// </summary>
        public delegate void BindingPropertyChangedDelegate<TBindable, TPropertyType>(TBindable bindable, TPropertyType oldValue, TPropertyType newValue)
            where TBindable : BindableObject;

        public delegate void BindingPropertyChangingDelegate<TBindable, TPropertyType>(TBindable bindable, TPropertyType oldValue, TPropertyType newValue)
            where TBindable : BindableObject;

        public delegate TPropertyType CoerceValueDelegate<TBindable, TPropertyType>(TBindable bindable, TPropertyType value)
            where TBindable : BindableObject;

        public delegate TPropertyType CreateDefaultValueDelegate<TBindable, TPropertyType>(TBindable bindable)
            where TBindable : BindableObject;

        public delegate bool ValidateValueDelegate<TBindable, TPropertyType>(TBindable bindable, TPropertyType value)
            where TBindable : BindableObject;

        /// <summary>
        /// Example: Create&lt;ExClickableBorder, ICommand&gt;(nameof(Command)) registers "Command"
        /// of type ICommand on ExClickableBorder, default null, mode OneWay, no callbacks. Because
        /// TPropertyType is explicit, defaultValue: 50 for a double is converted to 50.0 before
        /// boxing.
        /// </summary>
        public static BindableProperty Create<TBindable, TPropertyType>(string propertyName,
            TPropertyType defaultValue = default,
            BindingMode defaultBindingMode = BindingMode.OneWay,
            ValidateValueDelegate<TBindable, TPropertyType> validateValue = null,
            BindingPropertyChangedDelegate<TBindable, TPropertyType> propertyChanged = null,
            BindingPropertyChangingDelegate<TBindable, TPropertyType> propertyChanging = null,
            CoerceValueDelegate<TBindable, TPropertyType> coerceValue = null,
            CreateDefaultValueDelegate<TBindable, TPropertyType> defaultValueCreator = null)
            where TBindable : BindableObject
        {
            // Each untyped delegate stays null unless its typed counterpart was given, so
            // BindableProperty.Create gets null for every omitted callback.
            BindableProperty.ValidateValueDelegate validateValueDelegate = null;
            BindableProperty.BindingPropertyChangingDelegate propertyChangingDelegate = null;
            BindableProperty.BindingPropertyChangedDelegate propertyChangedDelegate = null;
            BindableProperty.CoerceValueDelegate coerceValueDelegate = null;
            BindableProperty.CreateDefaultValueDelegate defaultValueCreatorDelegate = null;
            if (validateValue != null)
            {
                // For a value-type TPropertyType this cast unboxes, which throws
                // InvalidCastException unless the boxed value is exactly that type.
                validateValueDelegate = (bindable, value) => validateValue((TBindable)bindable, (TPropertyType)value);
            }
            if (propertyChanged != null)
            {
                propertyChangedDelegate = (bindable, oldValue, newValue) => propertyChanged((TBindable)bindable, (TPropertyType)oldValue, (TPropertyType)newValue);
            }
            if (propertyChanging != null)
            {
                propertyChangingDelegate = (bindable, oldValue, newValue) => propertyChanging((TBindable)bindable, (TPropertyType)oldValue, (TPropertyType)newValue);
            }
            if (coerceValue != null)
            {
                coerceValueDelegate = (bindable, value) => coerceValue((TBindable)bindable, (TPropertyType)value);
            }
            if (defaultValueCreator != null)
            {
                defaultValueCreatorDelegate = bindable => defaultValueCreator((TBindable)bindable);
            }
            // Arguments follow BindableProperty.Create's order (validate, changed, changing,
            // coerce, default creator), which differs from the typed parameter list, so the locals
            // keep them apart by name.
            return BindableProperty.Create(propertyName, typeof(TPropertyType), typeof(TBindable), defaultValue, defaultBindingMode,
                validateValueDelegate, propertyChangedDelegate, propertyChangingDelegate, coerceValueDelegate, defaultValueCreatorDelegate);
        }
    }
}
