/*
 * Holds the user's university, faculty, course and bunri codes and the StudyCast user key, and
 * loads and saves them per member through KzemiApi.Aws. The class is a singleton that only the
 * Instance property can create. Each property accessor calls PrepareDataIfEmpty first, so reading
 * or writing before LoadAsync works on a default object with empty strings instead of a null Data.
 * LoadAsync replaces Data with the server's settings and fills in a missing UnivInfo or
 * StudyCastInfo. Values set before loading are therefore lost. SaveAsync stamps the current
 * UnivVersion from AppConfigManager and sends the whole object.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

using System;
using System.Threading.Tasks;


namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    /// <summary>
    /// ユーザー設定情報マネージャークラス
    /// </summary>
    public class UserInfoManager : DataManagerBase<UserInfoMaster>, IContentLoadable, IContentSaveable
    {
        //  静的メンバ変数
        private static UserInfoManager singletonInstance;

        //  プロパティ
        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static UserInfoManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new UserInfoManager();
                }
                return singletonInstance;
            }
        }

        // 大学コードを取得
        public string UnivCd
        {
            // PrepareDataIfEmpty only acts when Data is null and never fills a null UnivInfo on an
            // existing object. These accessors rely on LoadAsync or PrepareDataIfEmpty having
            // created UnivInfo.
            get { this.PrepareDataIfEmpty(); return this.Data.UnivInfo.UnivCd; }
            set { this.PrepareDataIfEmpty(); this.Data.UnivInfo.UnivCd = value; }
        }
        /// <summary>
        /// 大学名（略称）
        /// </summary>
        public string UnivShortName
        {
            get { this.PrepareDataIfEmpty(); return this.Data.UnivInfo.UnivShortName; }
            set { this.PrepareDataIfEmpty(); this.Data.UnivInfo.UnivShortName = value; }
        }
        /// <summary>
        /// 学部コード
        /// </summary>
        public string GakubuCd
        {
            get { this.PrepareDataIfEmpty(); return this.Data.UnivInfo.GakubuCd; }
            set { this.PrepareDataIfEmpty(); this.Data.UnivInfo.GakubuCd = value; }
        }
        /// <summary>
        /// 学部名（略称）
        /// </summary>
        public string GakubuShortName
        {
            get { this.PrepareDataIfEmpty(); return this.Data.UnivInfo.GakubuShortName; }
            set { this.PrepareDataIfEmpty(); this.Data.UnivInfo.GakubuShortName = value; }
        }
        /// <summary>
        /// コースコード
        /// </summary>
        public string UnivCourseCd
        {
            // The course code is kept at the top level of Data, not inside UnivInfo, even though
            // the property name starts with Univ.
            get { this.PrepareDataIfEmpty(); return this.Data.CourseCd; }
            set { this.PrepareDataIfEmpty(); this.Data.CourseCd = value; }
        }
        /// <summary>
        /// 分理コード
        /// </summary>
        public string BunriCd
        {
            get { this.PrepareDataIfEmpty(); return this.Data.BunriCd; }
            set { this.PrepareDataIfEmpty(); this.Data.BunriCd = value; }
        }
        /// <summary>
        /// StudyCastのユーザーキー
        /// </summary>
        public string StudyCastUserKey
        {
            // StudyCastInfo is created by PrepareDataIfEmpty, or by LoadAsync when the server data
            // lacks it.
            get { this.PrepareDataIfEmpty(); return this.Data.StudyCastInfo.UserKey; }
            set { this.PrepareDataIfEmpty(); this.Data.StudyCastInfo.UserKey = value; }
        }
        /// <summary>
        /// ユーザー情報
        /// </summary>
        public UserInfoMaster UserInfo => this.Data;

        #region implements IDataManagerBase

        /// <summary>
        /// データを所持しているかどうかを返す
        /// </summary>
        public override bool HasData
        {
            get
            {
                // UnivInfo must exist and BunriCd and CourseCd must be non-empty. UnivCd is not
                // checked. The default object from PrepareDataIfEmpty has empty codes, so HasData
                // stays false until both codes are set.
                if (this.Data?.UnivInfo == null) return false;
                if (string.IsNullOrEmpty(this.Data?.BunriCd)) return false;
                if (string.IsNullOrEmpty(this.Data?.CourseCd)) return false;
                return true;
            }
        }

        /// <summary>
        /// データを初期化する
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// ユーザー情報設定読み込み
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LoadAsync()
        {
            try
            {
                // The member is identified by the encrypted ID held in KzemiApi.Aws. A failure
                // here is rethrown before Data is touched.
                var response = await KzemiApi.Aws.GetUserInfoAsync(new GetUserInfoApiRequest()
                {
                    MemberId = KzemiApi.Aws.EncryptedMemberId
                });
                // The server's settings replace Data as a whole, discarding anything set locally
                // before the load.
                this.Data = response.Settings;
                // A null Settings reply gets the full default object, including StudyCastInfo.
                if (this.Data == null)
                {
                    this.PrepareDataIfEmpty();
                }
                else if (this.Data.UnivInfo == null)
                {
                    // Only UnivInfo is rebuilt, with empty codes and the current target
                    // UnivVersion. CourseCd, BunriCd and the other received fields are kept as the
                    // server sent them.
                    this.Data.UnivInfo = new UserInfoMasterUnivInfo()
                    {
                        UnivVer = AppConfigManager.Instance.TargetVersion.Api.UnivVersion,
                        UnivCd = string.Empty,
                        UnivShortName = string.Empty,
                        GakubuCd = string.Empty,
                        GakubuShortName = string.Empty
                    };
                }
                // This check runs after both branches. After the null branch StudyCastInfo already
                // exists, so in practice it adds an empty one only to server data that lacked it,
                // which keeps the StudyCastUserKey accessors from hitting null.
                if (this.Data.StudyCastInfo == null)
                {
                    this.Data.StudyCastInfo = new UserInfoMasterStudyCastInfo();
                }
                return true;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// ユーザー情報設定保存
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SaveAsync()
        {
            try
            {
                // Saving before any load sends the default object instead of failing on a null
                // Data.
                this.PrepareDataIfEmpty();
                // The version is overwritten on every save, so the stored record carries the
                // UnivVersion from the current config no matter what was loaded.
                this.Data.UnivInfo.UnivVer = AppConfigManager.Instance.TargetVersion.Api.UnivVersion;
                // The reply is not used. The method returns true only when the call completes
                // without an exception.
                await KzemiApi.Aws.SetUserInfoAsync(new SetUserInfoApiRequest()
                {
                    MemberId = KzemiApi.Aws.EncryptedMemberId,
                    Settings = this.Data
                });
                return true;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        #endregion

        /// <summary>コンストラクタ</summary>
        private UserInfoManager() { }

        /// <summary>
        /// データが無い場合の処理
        /// </summary>
        private void PrepareDataIfEmpty()
        {
            // サーバーから新規データを作ると以前のデータをすべてクリアしてしまう
            if (this.Data == null)
            {
                // This runs only when Data is null. An existing object is left as it is even if
                // some of its parts are null. All codes start as empty strings, so HasData is
                // false for this object.
                this.Data = new UserInfoMaster()
                {
                    UnivInfo = new UserInfoMasterUnivInfo()
                    {
                        UnivVer = AppConfigManager.Instance.TargetVersion.Api.UnivVersion,
                        UnivCd = string.Empty,
                        UnivShortName = string.Empty,
                        GakubuCd = string.Empty,
                        GakubuShortName = string.Empty
                    },
                    CourseCd = string.Empty,
                    BunriCd = string.Empty,
                    StudyCastInfo = new UserInfoMasterStudyCastInfo()
                };
            }
        }
    }
}
