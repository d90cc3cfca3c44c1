using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 表示制御マスタの項目.
	/// </summary>
	public class DisplayItemMasterRecord
	{
		/// <summary>
		/// 値（コード）.
		/// </summary>
		[JsonPropertyName("value")]
		public string Value { get; set; }

		/// <summary>
		/// 表示名.
		/// </summary>
		[JsonPropertyName("disp_name")]
		public string DispName { get; set; }

		/// <summary>
		/// 表示順.
		/// </summary>
		[JsonPropertyName("disp_order")]
		public int DispOrder { get; set; }
	}
}
