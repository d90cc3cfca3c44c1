/*
 * Keeps the display master: code-to-name lists for university courses and bunri categories, plus a
 * course table image URL. LoadAsync downloads the master JSON from under AppConfigManager's
 * TargetVersion.CdnUrl, so AppConfig must already be loaded with a matching version. It then sorts
 * both lists by DispOrder ascending. The two name lookups search those sorted lists and return an
 * empty string when nothing is loaded or the code is not found. UserSettingModel uses them to turn
 * the user's stored codes into display names.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
	/// <summary>
	/// データ保持用クラス
	/// </summary>
	public class DisplayItemMasterManager : DataManagerBase<DisplayItemMaster>, IContentLoadable
	{
		/// <summary>
		/// Singletonインスタンス
		/// </summary>
		private static DisplayItemMasterManager singletonInstance;

		/// <summary>
		/// Singletonインスタンス取得
		/// </summary>
		public static DisplayItemMasterManager Instance
		{
			get
			{
				if (singletonInstance == null)
				{
					singletonInstance = new DisplayItemMasterManager();
				}
				return singletonInstance;
			}
		}

        /// <summary>
        /// 大学学部タイトル
        /// </summary>
        public List<DisplayItemMasterRecord> UnivCourseItems => Data?.UnivCourseItems;

		/// <summary>
		/// 文理区分名タイトル
		/// </summary>
        public List<DisplayItemMasterRecord> BunriItems => Data?.BunriItems;

        /// <summary>
        /// 大学学部表URL
        /// </summary>
        public string UnivCourseImageUrl => Data?.UnivCourseTableImg;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private DisplayItemMasterManager()
		{
		}

		/// <summary>
		/// 大学学部名称を取得する
		/// </summary>
		/// <param name="univCourseCd"></param>
		/// <returns></returns>
		public string GetUnivCourseName(string univCourseCd)
		{
			var ret = "";

            // Before a successful load the list is null, and the empty string is returned.
            if(UnivCourseItems == null)
                return ret;

            // Find returns the first match. If a code appears twice, the entry with the lower
            // DispOrder wins after the load-time sort.
            var item = UnivCourseItems.Find(item => string.Equals(item.Value, univCourseCd));

            // An unknown code maps to an empty string, never null, so callers can assign the
            // result directly to text.
            return item?.DispName ?? string.Empty;
		}

		/// <summary>
		/// 文理区分名称を取得する
		/// </summary>
		/// <param name="bunriCd"></param>
		/// <returns></returns>
		public string GetBunriName(string bunriCd)
		{
			var ret = "";

            if (BunriItems == null)
                return ret;

            var item = BunriItems.Find(item => string.Equals(item.Value, bunriCd));

            return item?.DispName ?? string.Empty;
		}

        /// <summary>
        /// Configファイルを読み込む
        /// </summary>
        public async Task<bool> LoadAsync()
		{
			try
			{
				// Requires AppConfigManager.Instance.TargetVersion to be non-null; the master path
				// is appended to its CdnUrl.
				Data = await KzemiApi.Cdn.RequestAsync<DisplayItemMaster>(new Uri(AppConfigManager.Instance.TargetVersion.CdnUrl + "/master/display_item/display_item_master.json"));

				//元データが「連番降順」になっていないので表示順の若い順でソートする
				// DispOrder（表示順）昇順でソート
				if(Data?.UnivCourseItems?.Count > 0)
				{
					// Subtracting gives ascending order: DispOrder 3, 1, 2 sorts to 1, 2, 3.
					// List.Sort is not stable, so items with equal DispOrder have no fixed
					// relative order.
					Data.UnivCourseItems.Sort((a, b) => a.DispOrder - b.DispOrder);
				}

				// Null or empty lists are skipped, so a partial master still loads.
				if (Data?.BunriItems?.Count > 0)
				{
					Data.BunriItems.Sort((a, b) => a.DispOrder - b.DispOrder);
				}

				return true;
			}
			catch (Exception)
			{
				// Download or parse errors propagate to the caller.
				throw;
			}
		}
	}
}
