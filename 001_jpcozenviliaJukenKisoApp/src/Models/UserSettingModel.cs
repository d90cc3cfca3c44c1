/*
 * Acts as a single facade over several data managers. These are the CDN config managers,
 * UserSettingManager for per-user local settings, and UserInfoManager for the chosen university,
 * faculty and bunri. Read-state checks compare a version saved in the user settings with the
 * version the config currently offers for the business date. Each Update method writes that
 * current version back and saves through DataManagerLoader.SaveParallel. The code and name
 * properties pass through to UserInfoManager. Three cached display names are refreshed from
 * DisplayItemMasterManager whenever user info is loaded or saved. LoadConfigAsync must run first,
 * because most other members read the config and settings it loads.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// ユーザー設定情報
    /// </summary>
    public class UserSettingModel : BaseModel
    {
		/// <summary>
		/// Singletonインスタンス
		/// </summary>
		private static UserSettingModel singletonInstance;

		/// <summary>
		/// Singletonインスタンス取得
		/// </summary>
		public static UserSettingModel Instance
		{
			get
			{
				if (singletonInstance == null)
				{
					singletonInstance = new UserSettingModel();
				}
				return singletonInstance;
			}
		}

        /// <summary>
        /// 大学名
        /// </summary>
        public string UnivSearchName { get; set; } = string.Empty;

        /// <summary>
        /// 大学学部
        /// </summary>
        public string UnivCourseName { get; set; } = string.Empty;

        /// <summary>
        /// 文理
        /// </summary>
        public string BunriName { get; set; } = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private UserSettingModel()
        {
        }

        /// <summary>
        /// 起動に必要な設定データを読み込む
        /// </summary>
		public async Task LoadConfigAsync(bool withUserSetting = true)
		{
			// These managers load in parallel. DisplayItemMasterManager and
			// EvaluationCriteriaManager need AppConfigManager's TargetVersion, which is not loaded
			// here, so AppConfig has to be loaded beforehand.
			var configList = new List<IDataLoadable>
            {
				TermsOfUseConfigManager.Instance,
                NoticeConfigManager.Instance,
                StudyMethodConfigManager.Instance,
                DisplayItemMasterManager.Instance,
                EvaluationCriteriaManager.Instance,
            };

            // Passing false skips UserSettingManager, leaving the in-memory settings as they are.
            if(withUserSetting)
                configList.Add(UserSettingManager.Instance);

			await DataManagerLoader.LoadParallel(configList.ToArray());
        }

		/// <summary>
		/// ユーザー設定情報を更新（ローカルからの読み込みのみ）
		/// </summary>
		/// <returns></returns>
		public async Task LoadUserSettingAsync()
		{
			// Reloads only the user settings manager, without touching the CDN config.
			await DataManagerLoader.LoadParallel(UserSettingManager.Instance);
		}

        /// <summary>
        /// 利用規約の確認状況を確認する
        /// </summary>
        /// <returns></returns>
        public bool IsAlreadyReadTermsOfUse()
        {
            // The IsNullOrEmpty check matters because string.Equals(null, null) is true. Without
            // it, a missing read version would count as read whenever the terms version is also
            // null.
            return (!string.IsNullOrEmpty(UserSettingManager.Instance.UserSetting?.TermsOfUse?.ReadVersion) &&
                string.Equals(UserSettingManager.Instance.UserSetting.TermsOfUse.ReadVersion, TermsOfUseConfigManager.Instance.Version));
		}

		/// <summary>
		/// 利用規約の確認状況を更新する
		/// </summary>
		/// <returns></returns>
		public async Task UpdateTermsOfUseReadVersion()
		{
			// Assumes UserSetting and its TermsOfUse object exist. The current terms version is
			// recorded and then saved.
			UserSettingManager.Instance.UserSetting.TermsOfUse.ReadVersion = TermsOfUseConfigManager.Instance.Version;
            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
		}

        /// <summary>
        /// お知らせの最新の確認済みバージョンを取得する
        /// </summary>
        /// <returns></returns>
        public string NoticeVersion => NoticeConfigManager.Instance.GetNotice(AppStateModel.Instance.BizDate)?.Version;

        /// <summary>
        /// お知らせのURLを取得する
        /// </summary>
        public string NoticeUrl => NoticeConfigManager.Instance.GetNotice(AppStateModel.Instance.BizDate)?.Url;

		/// <summary>
		/// お知らせ済みの状態を確認する
		/// </summary>
		/// <returns></returns>
		public bool IsAlreadyReadLatestNotice()
        {
            // Both sides must be non-empty, so that two missing versions never compare as equal
            // and count as read.
            if (string.IsNullOrEmpty(NoticeVersion) ||
                string.IsNullOrEmpty(UserSettingManager.Instance.UserSetting?.Notice?.ReadVersion))
            {
                return false;
            }

            return string.Equals(UserSettingManager.Instance.UserSetting.Notice.ReadVersion, NoticeVersion);
        }

		/// <summary>
		/// 既読バージョンを更新
		/// </summary>
		/// <returns></returns>
		public async Task UpdateLatestNoticeReadVersion()
		{
			// Stores whatever notice applies now. If none applies, null is written and the notice
			// stays unread.
			UserSettingManager.Instance.UserSetting.Notice.ReadVersion = NoticeVersion;
            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
		}

        /// <summary>
        /// 大学学部に対応した勉強法のバージョンを取得する
        /// </summary>
        /// <returns></returns>
        public string StudyMethodVersion => StudyMethodConfigManager.Instance.GetStudyMethod(UnivCourseCd, BunriCd, AppStateModel.Instance.BizDate).Version;

        /// <summary>
        /// 勉強法へのアクセスURLを取得する
        /// </summary>
        public string StudyMethodUrl => StudyMethodConfigManager.Instance.GetStudyMethod(UnivCourseCd, BunriCd, AppStateModel.Instance.BizDate).Url;

        /// <summary>
        /// 既読管理しているバージョン情報を確認する
        /// </summary>
        /// <returns></returns>
        public bool IsAlreadyReadLatestStudyMethod()
        {
            // Read state is tied to the version plus the course and bunri it was read for.
            // Example: version 3 read for course A, then the user switches to course B, so this
            // returns false.
            if (string.IsNullOrEmpty(StudyMethodVersion) ||
                string.IsNullOrEmpty(BunriCd) ||
                string.IsNullOrEmpty(UnivCourseCd) ||
                string.IsNullOrEmpty(UserSettingManager.Instance.UserSetting?.StudyMethod?.ReadVersion) ||
                string.IsNullOrEmpty(UserSettingManager.Instance.UserSetting?.StudyMethod?.BunriCd) ||
                string.IsNullOrEmpty(UserSettingManager.Instance.UserSetting?.StudyMethod?.UnivCourseCd))
            {
                return false;
            }

            return string.Equals(UserSettingManager.Instance.UserSetting.StudyMethod.ReadVersion, StudyMethodVersion) &&
                string.Equals(UserSettingManager.Instance.UserSetting.StudyMethod.BunriCd, BunriCd) &&
                string.Equals(UserSettingManager.Instance.UserSetting.StudyMethod.UnivCourseCd, UnivCourseCd);
  
        }

        /// <summary>
        /// 既読バージョンを更新
        /// </summary>
        /// <returns></returns>
        public async Task UpdateLatestStudyMethodReadVersion()
        {
            // All three values are stored together so that IsAlreadyReadLatestStudyMethod matches
            // on version, course and bunri at once.
            UserSettingManager.Instance.UserSetting.StudyMethod.ReadVersion = StudyMethodVersion;
            UserSettingManager.Instance.UserSetting.StudyMethod.BunriCd = BunriCd;
            UserSettingManager.Instance.UserSetting.StudyMethod.UnivCourseCd = UnivCourseCd;

            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
        }

        /// <summary>
        /// 併願校を受験校候補に追加しない情報を取得する
        /// </summary>
        public bool GetNigateFilterSetting(string courseCd)
        {
            // A null or empty list is replaced only locally and is not written back. Find then
            // returns null and the result is false. UserSetting itself must be non-null.
            var configList = UserSettingManager.Instance.UserSetting.CourseNigateConfig;
            if (configList == null || configList.Count <= 0)
                configList = new List<UserSettingCourseNigateConfig>();

            var record = configList.Find(x => string.Equals(x.CourseCd, courseCd));

            if (record == null)
                return false;    //設定が見つからない場合はフィルタを適用しない

            // Only the exact string "1" turns the filter on; any other flag value reads as off.
            return string.Equals(record.NigateFilterFlg, "1");
        }

        /// <summary>
        /// 併願校を受験校候補に追加しない選択の変更
        /// </summary>
        public async Task UpdateNigateFilterSettingAsync(string courseCd, string nigateFlg)
        {
            // Unlike the getter, this stores a new list in the settings so that the record below
            // is saved.
            if (UserSettingManager.Instance.UserSetting.CourseNigateConfig == null || UserSettingManager.Instance.UserSetting.CourseNigateConfig.Count <= 0)
                UserSettingManager.Instance.UserSetting.CourseNigateConfig = new List<UserSettingCourseNigateConfig>();

            var record = UserSettingManager.Instance.UserSetting.CourseNigateConfig.Find(x => string.Equals(x.CourseCd, courseCd));

            // Adds a record or updates the existing one, so writes made through here keep one
            // record per course code.
            if (record == null)
            {
                record = new UserSettingCourseNigateConfig
                {
                    CourseCd = courseCd,
                    NigateFilterFlg = nigateFlg,
                };

                UserSettingManager.Instance.UserSetting.CourseNigateConfig.Add(record);
            }
            else
            {
                record.NigateFilterFlg = nigateFlg;
            }

            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
        }

        /// <summary>
        /// 大学コードを取得または設定する
        /// </summary>
        public string UnivCd
        {
            // These setters change only UserInfoManager in memory; UpdateUserInfoAsync must be
            // called to save the change.
            get => UserInfoManager.Instance.UnivCd;
            set => UserInfoManager.Instance.UnivCd = value;
        }

        /// <summary>
        /// 大学名を取得または設定する
        /// </summary>
        public string UnivName
        {
            get => UserInfoManager.Instance.UnivShortName;
            set => UserInfoManager.Instance.UnivShortName = value;
        }

        /// <summary>
        /// 学部コードを取得または設定する
        /// </summary>
        public string GakubuCd
        {
            get => UserInfoManager.Instance.GakubuCd;
            set => UserInfoManager.Instance.GakubuCd = value;
        }

        /// <summary>
        /// 学部名を取得または設定する
        /// </summary>
        public string GakubuName
        {
            get => UserInfoManager.Instance.GakubuShortName;
            set => UserInfoManager.Instance.GakubuShortName = value;
        }

        /// <summary>
        /// 大学学部コードを取得または設定する
        /// </summary>
        public string UnivCourseCd
        {
            get => UserInfoManager.Instance.UnivCourseCd;
            set => UserInfoManager.Instance.UnivCourseCd = value;
        }

        /// <summary>
        /// 文理コードを取得または設定する
        /// </summary>
        public string BunriCd
        {
            get => UserInfoManager.Instance.BunriCd;
            set => UserInfoManager.Instance.BunriCd = value;
        }

        /// <summary>
        /// 設定済みステータス取得
        /// </summary>
        /// <returns></returns>
        public async Task<bool> IsAlreadySetUserInfoAsync()
        {
            // Tries one load when nothing is held yet, then reports whether data exists after that
            // attempt.
            if (!UserInfoManager.Instance.HasData)
            {
                await LoadUserInfoAsync();
            }

            return UserInfoManager.Instance.HasData;
        }

		/// <summary>
		/// ユーザー情報を更新
		/// </summary>
		/// <returns></returns>
		public async Task UpdateUserInfoAsync()
		{
			// Saves first, then refreshes the cached names from the saved values.
			await DataManagerLoader.SaveParallel(UserInfoManager.Instance);
            UpdateUserSettingModelValue();
		}

		/// <summary>
		/// ユーザー情報を読み込む
		/// </summary>
		/// <returns></returns>
		public async Task LoadUserInfoAsync()
		{
			await DataManagerLoader.LoadParallel(UserInfoManager.Instance);
            UpdateUserSettingModelValue();
		}

        /// <summary>
        /// ユーザーモデルの値を更新する
        /// </summary>
        private void UpdateUserSettingModelValue()
        {
            // Names are resolved through DisplayItemMasterManager. If its master is not loaded,
            // the course and bunri names become empty strings. The StudyCast user key is copied
            // from user info at the same time.
            UnivSearchName = UserInfoManager.Instance.UnivShortName ?? string.Empty;
            UnivCourseName = DisplayItemMasterManager.Instance.GetUnivCourseName(UserInfoManager.Instance.UnivCourseCd);
            BunriName = DisplayItemMasterManager.Instance.GetBunriName(UserInfoManager.Instance.BunriCd);
            StudyCastModel.Instance.UserKey = UserInfoManager.Instance.StudyCastUserKey;
        }

        /// <summary>
        /// 大学・学部・文理データを削除する
        /// </summary>
        public void Clear()
        {
            // Resets only the cached display names; the data in UserInfoManager and
            // UserSettingManager is left as it was.
            UnivSearchName = string.Empty;
            UnivCourseName = string.Empty;
            BunriName = string.Empty;
        }
    }
}
