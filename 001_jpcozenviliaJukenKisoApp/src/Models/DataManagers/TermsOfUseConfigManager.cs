/*
 * Loads the terms-of-use configuration, a version string and a document path, from a fixed CDN
 * JSON file and keeps it in a singleton that only the Instance property can create. LoadAsync
 * works as a cache. Once HasData is true it returns true without any network call. Otherwise it
 * fetches the file and replaces Data. Version and Url return null until a load has put a
 * TermsOfUse section in Data.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

using System;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    /// <summary>
    /// 利用規約コンフィグマネージャークラス
    /// </summary>
    public class TermsOfUseConfigManager : DataManagerBase<TermsOfUseConfig>, IContentLoadable
    {
        // 静的メンバ変数
        private static TermsOfUseConfigManager singletonInstance;

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static TermsOfUseConfigManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new TermsOfUseConfigManager();
                }
                return singletonInstance;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private TermsOfUseConfigManager() { }

        #region implements IDataManagerBase

        /// <summary>
        /// データを所持しているかどうかを返す
        /// </summary>
        public override bool HasData
        {
            get
            {
                // Both values must be non-empty. For example, a config with Version "2" and an
                // empty Path counts as having no data, so the next LoadAsync fetches again.
                if (string.IsNullOrEmpty(this.Data?.TermsOfUse?.Version)) return false;
                if (string.IsNullOrEmpty(this.Data?.TermsOfUse?.Path)) return false;
                return true;
            }
        }
        /// <summary>
        /// 規約バージョン
        /// </summary>
        public string Version => this.Data?.TermsOfUse?.Version;
        /// <summary>
        /// 規約URL
        /// </summary>
        public string Url => this.Data?.TermsOfUse?.Path;

        /// <summary>
        /// 利用規約コンフィグ情報読み込み
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LoadAsync()
        {
            try
            {
                if (this.HasData) return true;

                // The reply replaces Data as a whole. If the fetched config lacks the version or
                // the path, HasData stays false and each later call requests the file again. Fetch
                // errors are rethrown unchanged.
                this.Data = await KzemiApi.Cdn.RequestAsync<TermsOfUseConfig>(new Uri("https://content.example/rel/A/common/kiyaku/terms_of_use_config.json"));
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
