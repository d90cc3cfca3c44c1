using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// モーダル表示のオプションを制御するための型.
	/// </summary>
	public class OpenUrlModalOption
	{
		/// <summary>スクリーン ID.</summary>
		[JsonPropertyName("screen_id")]
		public string ScreenId { get; set; } = string.Empty;

		/// <summary>
		/// ヘッダータイトル.
        ///
        /// スクリーン ID が空文字の場合のみ使用される.
		/// </summary>
		[JsonPropertyName("title")]
		public string Title { get; set; } = string.Empty;

        /// <summary>
        /// ヘッダー表示 ("1" TRUE / "0" FALSE).
        ///
        /// <c>title</c> と併用されるが, スクリーン ID が空文字の場合のみ使用される. その他の <c>use*</c> フラグがある場合にも使用される.
        ///
        /// スクリーン ID が空文字でなく, <c>UseHeader</c> が "0" なら, ヘッダー自体が表示されない.
        /// </summary>
		[JsonPropertyName("useHeader")]
		public string UseHeader { get; set; } = "1";

		/// <summary>
        /// 戻るボタン表示 ("1" TRUE / "0" FALSE).
        /// </summary>
		[JsonPropertyName("useBack")]
		public string UseBack { get; set; } = "1";

        /// <summary>
        /// 進むボタン表示 ("1" TRUE / "0" FALSE).
        /// </summary>
		[JsonPropertyName("useForward")]
		public string UseForward { get; set; } = "1";

        /// <summary>
        /// 再読込ボタン表示 ("1" TRUE / "0" FALSE).
        /// </summary>
		[JsonPropertyName("useReload")]
		public string UseReload { get; set; } = "1";

        /// <summary>
        /// 外部ブラウザを開くボタン表示 ("1" TRUE / "0" FALSE).
        /// </summary>
		[JsonPropertyName("useExternal")]
		public string UseExternal { get; set; } = "1";

        /// <summary>
        /// ビューポート調整 ("1" TRUE / "0" FALSE).
        /// </summary>
		[JsonPropertyName("adjustViewport")]
		public string AdjustViewport { get; set; } = "0";
	}

	/// <summary>
	/// URL を開くためのオプションで, 外部ブラウザ/モーダルブラウザで開くかを制御するための型.
	/// </summary>
	 public class OpenUrlOption
    {
        /// <summary>
        /// Target address; the flags below decide whether it opens in the in-app modal or the
        /// device browser and whether SSO is applied.
        /// </summary>
        [JsonPropertyName("url")]
		public string Url { get; set; }

        /// <summary>
        /// 開き方.
        ///
        /// "0" アプリ内モーダルブラウザ / "1" デバイスの標準ブラウザ
        /// </summary>
		[JsonPropertyName("openType")]
		public string OpenType { get; set; } = "0";

		/// <summary>
		/// SSO を行うか.
		///
		/// "1" TRUE / "0" FALSE
		/// </summary>
		[JsonPropertyName("ssoFlg")]
		public string SsoFlg { get; set; } = "0";

		/// <summary>
		/// 切替の会員専用サイトへの誘導ボタンを表示するか.
		///
		/// "1" TRUE / "0" FALSE
		/// </summary>
		[JsonPropertyName("switchFlg")]
		public string SwitchFlg { get; set; } = "0";

        /// <summary>
        /// モーダル表示のオプション.
        /// </summary>
		[JsonPropertyName("modalOption")]
		public OpenUrlModalOption ModalOption { get; set; } = new OpenUrlModalOption();
    }
}
