/*
 * Bindable pair of a stored value and a display name used as a form choice. Both properties
 * default to an empty string and bind two-way, so edits made in the view flow back into this
 * object.
 */
using jp.co.zenvilia.JukenKisoApp.ViewModels.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
	/// <summary>
	/// フォーム値
	/// </summary>
	public class FormValue : BindableObject
	{
		/// <summary>
		/// 値
		/// </summary>
		public string Value
		{
			get => (string)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		/// <summary>
		/// 表示名
		/// </summary>
		public string DispName
		{
			// Kept separate from Value so the text shown to the user can differ from the value the
			// form holds.
			get => (string)GetValue(DispNameProperty);
			set => SetValue(DispNameProperty, value);
		}

		/// <summary>
		/// 値プロパティ
		/// </summary>
		public static readonly BindableProperty ValueProperty = ExBindableProperty.Create<FormValue, string>(nameof(Value), string.Empty, BindingMode.TwoWay);

		/// <summary>
		/// 表示名プロパティ
		/// </summary>
		public static readonly BindableProperty DispNameProperty = ExBindableProperty.Create<FormValue, string>(nameof(DispName), string.Empty, BindingMode.TwoWay);
	}
}
