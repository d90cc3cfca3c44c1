/*
 * Downloads the app configuration JSON for the current platform from the CDN and picks the version
 * entry that matches the installed app version. The single instance is made on first access to
 * Instance. LoadAsync stores the downloaded config in Data. It then sets TargetVersion to
 * CurrentVersion or ReviewVersion, whichever has a Version string equal to the app's version
 * string, and otherwise sets it to null. DisplayItemMasterManager and EvaluationCriteriaManager
 * build their download URLs from TargetVersion.CdnUrl, so this load must finish with a match
 * before they run.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using System;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class AppConfigManager : DataManagerBase<AppConfig>, IContentLoadable
	{
        /// <summary>
        /// Singletonインスタンス
        /// </summary>
        private static AppConfigManager singletonInstance;

        /// <summary>
        /// Singletonインスタンス取得
        /// </summary>
        public static AppConfigManager Instance
        {
            get
            {
                // Created lazily on the first Instance read; every later read returns the same
                // object.
                if (singletonInstance == null)
                {
                    singletonInstance = new AppConfigManager();
                }
                return singletonInstance;
            }
        }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private AppConfigManager()
        {
        }

        /// <summary>
        /// バージョン情報を取得可能由来確認用
        /// </summary>
        public bool IsAppVersionAvailable => TargetVersion != null;


        /// <summary>
        /// AppConfig情報
        /// </summary>
        public AppConfig AppConfig => Data;

		/// <summary>
		/// バージョンに応じた情報
		/// </summary>
		public AppConfigVersion TargetVersion { get; private set; }

        public override void Clear()
        {
            base.Clear();
            // Resetting TargetVersion as well makes IsAppVersionAvailable report false after a
            // clear, not a version left over from stale config.
            TargetVersion = null;
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                var downloadUrl = "https://appconfig.example/rel/A/sp_434";

                // Only iOS gets the ios path; every other platform falls through to the android
                // path.
                if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
                {
                    downloadUrl += "/ios/appconfig.json";
                }
                else
                {
                    downloadUrl += "/android/appconfig.json";
                }

                Data = await KzemiApi.Cdn.RequestAsync<AppConfig>(new Uri(downloadUrl));

                // If Data or CurrentVersion is null, string.Equals compares null with the app
                // version string and returns false, so the next branch is tried. Example: app
                // version 2.1.0, CurrentVersion 2.2.0 and ReviewVersion 2.1.0 gives TargetVersion
                // = ReviewVersion.
                if (string.Equals(Data?.CurrentVersion?.Version, AppInfo.Current.VersionString))
                {
                    TargetVersion = Data.CurrentVersion;
                }
                else if (string.Equals(Data?.ReviewVersion?.Version, AppInfo.Current.VersionString))
                {
                    TargetVersion = Data.ReviewVersion;
                }
                else
                {
                    // No match still counts as a successful load and returns true; callers must
                    // check IsAppVersionAvailable.
                    TargetVersion = null;
                }
                
                return true;
            }
            catch (Exception)
            {
                // Rethrowing keeps the stack trace, so a failed download reaches the caller as an
                // exception rather than a false result.
                throw;
            }
        }
    }
}
