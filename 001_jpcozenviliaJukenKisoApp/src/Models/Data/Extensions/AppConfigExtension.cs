using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions
{
    /// <summary>
    /// AppConfig 拡張メソッドを格納するクラス.
    /// </summary>
    public static class AppConfigExtension
    {
        /// <summary>
        /// 会員専用サイトの切替先 URL を取得する.
        ///
        /// <paramref name="version" /> が <c>null</c> の場合は <c>null</c> を返します.
        /// </summary>
        public static string GetMemberSiteSwitchUrl(this AppConfigVersion version) => version?.KzemiSwitchUrl;

        /// <summary>
        /// 会員専用サイトの切替先 URL を取得する.
        ///
        /// <paramref name="nextUrl" /> は切替先 URL の <c>next</c> クエリに付与されます. 既に付与済みの場合はそのまま返します.
        ///
        /// <paramref name="nextUrl" /> が <c>null</c> であるか空文字列の場合は切替先 URL のみを返却します.
        /// </summary>
        public static string GetMemberSiteSwitchUrl(this AppConfigVersion version, string nextUrl)
        {
            // A null or empty next URL gives the bare switch URL without a query.
            if (string.IsNullOrEmpty(nextUrl))
            {
                return version.GetMemberSiteSwitchUrl();
            }
            var baseUrl = version.GetMemberSiteSwitchUrl() + "?next=";
            // A URL that already carries this prefix is returned unchanged, so it is never wrapped
            // twice.
            if (nextUrl.StartsWith(baseUrl))
            {
                return nextUrl;
            }
            return baseUrl + Uri.EscapeDataString(nextUrl);
        }

        /// <summary>
        /// メンテナンス中かどうか判定する.
        /// </summary>
        public static bool IsInMaintenance(this AppConfigVersion version, DateTime dateTime)
        {
            // Maintenance applies only when the status is "1" and both bounds parse in the given
            // format; otherwise this returns false.
            if (string.Equals(version?.Maintenance?.Status, "1"))
            {
                if (DateTimeUtil.TryParseExact(version?.Maintenance?.From, "yyyy-MM-dd HH:mm:ss", out var dateFrom))
                {
                    if (DateTimeUtil.TryParseExact(version?.Maintenance?.To, "yyyy-MM-dd HH:mm:ss", out var dateTo))
                    {
                        // Both ends are inclusive, so a time equal to From or To counts as in
                        // maintenance.
                        return dateFrom <= dateTime && dateTime <= dateTo;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ログ機能のメンテナンス中かどうか判定する.
        /// </summary>
        public static bool IsInLogMaintenance(this AppConfig config)
        {
            // A null config or log section is treated as not in maintenance.
            return string.Equals(config?.Log?.Status, "1");
        }
    }
}
