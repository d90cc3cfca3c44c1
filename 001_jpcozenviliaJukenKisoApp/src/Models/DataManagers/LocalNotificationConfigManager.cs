/*
 * Downloads the local notification configuration JSON from the CDN location given in the app
 * configuration and keeps it as the singleton's data. Items exposes its notification list after
 * LoadAsync has run.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class LocalNotificationConfigManager : DataManagerBase<LocalNotificationConfig>, IContentLoadable
    {
        private static LocalNotificationConfigManager singletonInstance = null;
        public static LocalNotificationConfigManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new LocalNotificationConfigManager();
                }
                return singletonInstance;
            }
        }
        private LocalNotificationConfigManager() : base() { }

        public List<LocalNotificationConfigListItem> Items
        {
            get
            {
                // Returns null rather than an empty list when the list is missing or has no
                // entries, so callers only need to test for null.
                if (Data.LocalNotifications?.Count > 0)
                {
                    return Data.LocalNotifications;
                }
                return null;
            }
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                // The URL is built by plain string concatenation of the configured CdnUrl and a
                // fixed path, so a trailing slash on CdnUrl would give a double slash. Any
                // download or parse failure reaches the caller through the rethrow.
                Data = await Cdn.RequestAsync<LocalNotificationConfig>(
                    new Uri(
                        AppConfigManager.Instance.TargetVersion.CdnUrl +
                        "/master/local_notification/local_notification_config.json"
                    )
                );

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
