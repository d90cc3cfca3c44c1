/*
 * Adds a two-way bindable selection flag to the picker value, so a radio button's checked state
 * and this object stay in sync.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
	/// <summary>
	/// ラジオボタン値
	/// </summary>
	public class RadioValue : PickerValue
	{
		/// <summary>
		/// 選択中であるか
		/// </summary>
		public bool IsSelected
		{
			// Starts false until it is set or bound.
			get => (bool)GetValue(IsSelectedProperty);
			set => SetValue(IsSelectedProperty, value);
		}

		/// <summary>
		/// 選択中であるかプロパティ
		/// </summary>
		public static readonly BindableProperty IsSelectedProperty = ExBindableProperty.Create<RadioValue, bool>(nameof(IsSelected), false, BindingMode.TwoWay);
	}
}
