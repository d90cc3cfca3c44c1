/*
 * Downloads the notice configuration from the CDN, orders the notices highest version first, and
 * picks the notice to show for a given time. GetNotice relies on the order that LoadAsync leaves.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class NoticeConfigManager : DataManagerBase<NoticeConfig>, IContentLoadable
    {
        private static NoticeConfigManager singletonInstance = null;
        public static NoticeConfigManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new NoticeConfigManager();
                }
                return singletonInstance;
            }
        }
        private NoticeConfigManager() : base() { }

        /// <summary>
        /// True only for a non-empty notice list; Items and GetNotice both return null when it is
        /// false.
        /// </summary>
        public override bool HasData
        {
            get
            {
                return Data.Notices?.Count > 0;
            }
        }

        public List<NoticeConfigListItem> Items
        {
            get
            {
                if (!HasData)
                {
                    return null;
                }

                return Data.Notices;
            }
        }

        /// <summary>
        /// Returns the first notice in list order, which is the highest version, whose From parses
        /// in the exact form and is at or before now. Notices that start later, or whose From
        /// cannot be parsed, are passed over. Example: with versions 3 and 2, where 3 starts after
        /// now, version 2 is returned.
        /// </summary>
        public NoticeConfigListItem GetNotice(DateTime now)
        {
            if (HasData) 
            {
                foreach (NoticeConfigListItem n in Data.Notices)
                {
                    var tempDateTime = new DateTime();
                    if (DateTimeUtil.TryParseExact(n.From, "yyyy-MM-dd HH:mm:ss", out tempDateTime))
                    {
                        if (tempDateTime <= now) 
                        {
                            return n;
                        }
                    }
                }
            }
            return null;
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                Data = await Cdn.RequestAsync<NoticeConfig>(
                    new Uri(
                        AppConfigManager.Instance.TargetVersion.CdnUrl +
                        "/master/notice/notice_config.json"
                    )
                );

                // Null or empty lists are kept as loaded, without sorting.
                if (Data?.Notices?.Count > 0)
                {
                    // Versions are compared as numbers in descending order when both parse
                    // (otherwise as plain text), so "10" sorts before "9".
                    Data.Notices.Sort((a, b) =>
                    {
                        int va, vb;
                        // If either version fails to parse, the pair is compared as text in
                        // reverse instead, so "b" comes before "a".
                        if (int.TryParse(a.Version, out va) && int.TryParse(b.Version, out vb))
                        {
                            return vb.CompareTo(va);
                        }
                        return -String.Compare(a.Version, b.Version);
                    });
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

}
