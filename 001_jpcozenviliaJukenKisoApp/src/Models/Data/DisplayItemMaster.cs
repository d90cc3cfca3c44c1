using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 表示制御マスタ. JSON で保存するモデル.
	/// </summary>
	public class DisplayItemMaster
	{
		/// <summary>
		/// 大学･学科毎の表示制御.
		/// </summary>
		[JsonPropertyName("univ_course_items")]
		public List<DisplayItemMasterRecord> UnivCourseItems { get; set; }

		/// <summary>
		/// 分野毎の表示制御.
		/// </summary>
		[JsonPropertyName("bunri_items")]
		public List<DisplayItemMasterRecord> BunriItems { get; set; }

        /// <summary>
        /// 一覧画像URL
        /// </summary>
        [JsonPropertyName("univ_course_table_img")]
        public string UnivCourseTableImg { get; set; }
	}
}
