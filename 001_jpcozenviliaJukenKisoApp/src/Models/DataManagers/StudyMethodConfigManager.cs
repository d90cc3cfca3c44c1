/*
 * Downloads the study method configuration from the CDN and finds the entry for a course code, a
 * bunri code and a time. LoadAsync sorts the entries by Version as text, highest first.
 * GetStudyMethod returns the first match in that order and throws an application error page
 * exception when none fits.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class StudyMethodConfigManager : DataManagerBase<StudyMethodConfig>, IContentLoadable
    {
        private static StudyMethodConfigManager singletonInstance = null;
        public static StudyMethodConfigManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new StudyMethodConfigManager();
                }
                return singletonInstance;
            }
        }

        private StudyMethodConfigManager() : base() { }

        public override bool HasData
        {
            get
            {
                return Data?.StudyMethods?.Count > 0;
            }
        }

        /// <summary>
        /// A match needs both codes equal by ordinal comparison and a From that parses in the exact
        /// form and is at or before now. Unlike the notice lookup, this method never returns null:
        /// no data or no match ends in the AppException below.
        /// </summary>
        public StudyMethodConfigListItem GetStudyMethod(String univCourseCd, String bunriCd, DateTime now)
        {
            if (HasData)
            {
                foreach (StudyMethodConfigListItem n in Data.StudyMethods)
                {
                    var tempDateTime = new DateTime();
                    if ( String.Equals(n.UnivCourseCd, univCourseCd) &&
                         String.Equals(n.BunriCd, bunriCd) &&
                         DateTimeUtil.TryParseExact(n.From, "yyyy-MM-dd HH:mm:ss", out tempDateTime))
                    {
                        if (tempDateTime <= now)
                        {
                            return n;
                        }
                    }
                }
            }
            throw new AppException("エラー", "大変申し訳ありません。エラーが発生しました。", "閉じる", AppExceptionType.ApplicationErrorPage, AppError.AE01_0901_0001);
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                Data = await Cdn.RequestAsync<StudyMethodConfig>(
                    new Uri(
                        AppConfigManager.Instance.TargetVersion.CdnUrl +
                        "/master/study_method/study_method_config.json"
                    )
                );

                // Skipped when the loaded list is null or empty, in which case GetStudyMethod
                // throws.
                if (HasData)
                {
                    // Uses text order, so "9" sorts before "10" here, unlike the numeric order
                    // used for notices.
                    Data.StudyMethods.Sort((a, b) => -String.Compare(a.Version, b.Version));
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
