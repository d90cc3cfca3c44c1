/*
 * Persists per-user local settings, grouped as terms of use, notices, study method and a
 * CourseNigateConfig list, as UserSetting.json in a folder under the app data directory. The
 * folder is named by the URL-encoded encrypted member ID. The class is a singleton whose
 * constructor calls Clear, so Data is non-null with every section present before any load.
 * LoadAsync reads the file or falls back to defaults, and SaveAsync overwrites the file with
 * indented UTF-8 JSON. Both return false without touching storage when KzemiApi.Auth.UserId is
 * empty, and both run their file work on the main thread. Failures are wrapped in AppException,
 * with dedicated messages and error codes for a full disk and for running out of memory.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Definitions;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    /// <summary>
    /// ユーザー設定情報マネージャークラス
    /// </summary>
    public class UserSettingManager : DataManagerBase<UserSetting>, IContentLoadable, IContentSaveable
    {
        // 静的メンバ変数
        private static UserSettingManager singletonInstance;

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static UserSettingManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new UserSettingManager();
                }
                return singletonInstance;
            }
        }

        //  インスタンスメソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private UserSettingManager()
        {
            // Because of this call, UserSetting is usable immediately after the singleton is
            // created, even if LoadAsync never runs.
            this.Clear();
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        public UserSetting UserSetting => this.Data;

        #region implements IDataManagerBase

        /// <summary>
        /// データを初期化する
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            // This is set after base.Clear, so the default object is what remains. Each section is
            // a fresh empty instance, which lets callers write fields without null checks.
            this.Data = new UserSetting()
            {
                TermsOfUse = new UserSettingTermsOfUse(),
                Notice = new UserSettingNotice(),
                StudyMethod = new UserSettingStudyMethod(),
                CourseNigateConfig = new List<UserSettingCourseNigateConfig>(),
            };
        }

        /// <summary>
        /// データ読込み
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<bool> LoadAsync()
        {
            string dirPath = null;
            string filePath = null;
            try
            {
                // With no logged-in user, the method returns false and leaves the current Data,
                // which may be the defaults, untouched.
                if (string.IsNullOrEmpty(KzemiApi.Auth.UserId)) return false;

                // The paths are assigned inside the delegate and captured, so the catch blocks can
                // report filePath if it was built, else dirPath, else null.
                await MainThread.InvokeOnMainThreadAsync(
                    () =>
                    {
                        // The member folder is created here if it is missing, even when no file
                        // will be read.
                        dirPath = this.PrepareDirecotry();
                        filePath = Path.Combine(dirPath, "UserSetting.json");

                        // Data is replaced in both branches, so any in-memory changes made before
                        // loading are discarded.
                        if (File.Exists(filePath))
                        {
                            using (var fileStream = new FileStream(filePath, FileMode.Open))
                            using (var reader = new StreamReader(fileStream))
                            {
                                // The file content replaces Data entirely. The null checks that
                                // follow fill in any section the file lacks, so a file written
                                // without, for example, CourseNigateConfig still loads with an
                                // empty list.
                                this.Data = JsonUtil.DeserializeObject<UserSetting>(json: reader.ReadToEnd());
                                if (this.Data.TermsOfUse == null)
                                {
                                    this.Data.TermsOfUse = new UserSettingTermsOfUse();
                                }
                                if (this.Data.Notice == null)
                                {
                                    this.Data.Notice = new UserSettingNotice();
                                }
                                if (this.Data.StudyMethod == null)
                                {
                                    this.Data.StudyMethod = new UserSettingStudyMethod();
                                }
                                if (this.Data.CourseNigateConfig == null)
                                {
                                    this.Data.CourseNigateConfig = new List<UserSettingCourseNigateConfig>();
                                }
                            }
                        }
                        else
                        {
                            // With no saved file, the same defaults as Clear are used.
                            this.Data = new UserSetting()
                            {
                                TermsOfUse = new UserSettingTermsOfUse(),
                                Notice = new UserSettingNotice(),
                                StudyMethod = new UserSettingStudyMethod(),
                                CourseNigateConfig = new List<UserSettingCourseNigateConfig>(),
                            };
                        }
                    }
                );
                return true;
            }
            catch (IOException exception)
            {
                // A full disk gets the storage-full message and its own error code. Any other
                // IOException gets a generic wrapper.
                if (exception.IsDiskFullException())
                {
                    throw new AppException(AppDialogMessage.MESSAGE_STORAGE_OVER_ERROR, exception, errorCode: "AE02-1001-0001", debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
                }
                throw new AppException(exception, debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
            }
            catch (OutOfMemoryException e)
            {
                // Out-of-memory failures, such as reading a very large file with ReadToEnd, get a
                // dialog with a fixed title and button text.
                throw new AppException(title: "エラー", message: AppDialogMessage.MESSAGE_MEMORY_OVER_ERROR, button: "閉じる", e, errorCode: "AE02-1001-0002", debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
            }
            catch (Exception e)
            {
                // Every other failure is wrapped with the path for debugging, so callers always
                // see an AppException.
                throw new AppException(e, debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
            }
        }
        /// <summary>
        /// データ書き込み
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<bool> SaveAsync()
        {
            string dirPath = null;
            string filePath = null;
            try
            {
                if (string.IsNullOrEmpty(KzemiApi.Auth.UserId)) return false;

                // The async delegate uses the Func<Task> overload, so SaveAsync waits until the
                // write finishes and write errors reach the catch blocks below.
                await MainThread.InvokeOnMainThreadAsync(
                    async () =>
                    {
                        dirPath = this.PrepareDirecotry();
                        filePath = Path.Combine(dirPath, "UserSetting.json");
                        // The whole Data object is written and replaces the existing file content.
                        // Nothing is merged with what was on disk.
                        await File.WriteAllTextAsync(
                             path: filePath,
                             contents: JsonUtil.SerializeObject(data: this.Data, writeIndented: true),
                             encoding: Encoding.UTF8
                        );
                    }
                );
                return true;
            }
            catch (IOException exception)
            {
                if (exception.IsDiskFullException())
                {
                    throw new AppException(AppDialogMessage.MESSAGE_STORAGE_OVER_ERROR, exception, errorCode: "AE02-1001-0003", debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
                }
                throw new AppException(exception, debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
            }
            catch (OutOfMemoryException e)
            {
                throw new AppException(title: "エラー", message: AppDialogMessage.MESSAGE_MEMORY_OVER_ERROR, button: "閉じる", e, errorCode: "AE02-1001-0004", debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
            }
            catch (Exception e)
            {
                throw new AppException(e, debugInfo: AppExceptionDebugInfoFactory.FromUrl(filePath ?? dirPath));
            }
        }

        #endregion

        /// <summary>
        /// 保存ディレクトリ作成
        /// </summary>
        /// <returns></returns>
        private string PrepareDirecotry()
        {
            // URL encoding turns characters that cannot appear in a folder name into escapes; for
            // example "a/b" becomes "a%2fb". Each member gets a separate folder. The folder is
            // keyed by KzemiApi.Aws.EncryptedMemberId, while the guards check
            // KzemiApi.Auth.UserId.
            var memberId = System.Web.HttpUtility.UrlEncode(KzemiApi.Aws.EncryptedMemberId);
            var directory = Path.Combine(FileSystem.Current.AppDataDirectory, memberId);
            if (Directory.Exists(directory) == false)
            {
                Directory.CreateDirectory(directory);
            }
            return directory;
        }
    }
}
