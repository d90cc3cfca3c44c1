/*
 * Holds the member, session and auth ids in an in-memory dictionary and copies them to and from
 * the platform's secure storage. LoadAsync reads every key listed by Keys into the dictionary, and
 * SaveAsync writes them back. SaveAsync removes any key whose value is null, so an id cleared in
 * memory is removed from the device on the next save. Both methods run the storage calls on the
 * main thread. They report failure by tracking the error and returning false, not by throwing.
 */
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class SecureStorageManager : DataManagerBase<Dictionary<string, string>>, IContentLoadable, IContentSaveable
    {
        private static SecureStorageManager singletonInstance = null;
        public static SecureStorageManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new SecureStorageManager();
                }
                return singletonInstance;
            }
        }

        public string MemberId
        {
            get
            {
                return GetValue(Keys.MEMBER_ID);
            }
            set
            {
                SetValue(Keys.MEMBER_ID, value);
            }
        }

        public string SessionId
        {
            get
            {
                return GetValue(Keys.SESSION_ID);
            }
            set
            {
                SetValue(Keys.SESSION_ID, value);
            }
        }

        public string AuthId
        {
            get
            {
                return GetValue(Keys.AUTH_ID);
            }
            set
            {
                SetValue(Keys.AUTH_ID, value);
            }
        }

        private SecureStorageManager()
            : base()
        {
            Data = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value, so callers
        /// cannot tell the two apart.
        /// </summary>
        private string GetValue(String key)
        {
            if (Data == null || !Data.ContainsKey(key))
            {
                return null;
            }
            return Data[key];
        }

        /// <summary>
        /// Adds or overwrites the entry. A null value is kept as an entry, and SaveAsync turns it
        /// into a removal.
        /// </summary>
        private void SetValue(String key, String value)
        {
            if (Data == null)
            {
                Data = new Dictionary<string, string>();
            }

            if (!Data.ContainsKey(key))
            {
                Data.Add(key, value);
            }
            else
            {
                Data[key] = value;
            }
        }

        /// <summary>
        /// Installs a fresh empty dictionary after the base reset, so the property getters return
        /// null and a following SaveAsync removes all three keys.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Data = new Dictionary<string, string>();
        }

        /// <summary>
        /// SessionIDとAuthIDをSecureStorageから読み込む
        /// （非同期処理）
        /// </summary>
        /// <returns>true:成功</returns>
        public async Task<bool> LoadAsync()
        {
            try
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                { 
                    foreach (String key in Keys.GetEnumerable())
                    {
                        // A key absent from secure storage comes back as null and is stored as
                        // such, replacing any value set in memory before the load.
                        var value = await SecureStorage.Default.GetAsync(key);
                        SetValue(key, value);
                    }
                });

                return true;
            }
            catch (Exception e)
            {
                AppCenterUtil.TrackError(e);
                return false;
            }
        }

        /// <summary>
        /// MemberID、SessionID、AuthIDをSecureStorageに保存する
        /// （非同期処理）
        /// </summary>
        /// <returns>true:成功</returns>
        public async Task<bool> SaveAsync()
        {
            try
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    foreach (String key in Keys.GetEnumerable())
                    {
                        // Keys are written one at a time, so an exception partway through leaves
                        // the earlier keys saved and the later ones unchanged.
                        if (GetValue(key) != null) {
                            await SecureStorage.Default.SetAsync(key, GetValue(key));
                        }
                        else
                        {
                            SecureStorage.Default.Remove(key);
                        }
                    }
                });

                return true;
            }
            catch (Exception e)
            {
                AppCenterUtil.TrackError(e);
                return false;
            }
        }

        /// <summary>
        /// GetEnumerable fixes the set and order of keys that both load and save walk through. A
        /// new id needs a constant here and a matching yield line.
        /// </summary>
        private static class Keys
        {
            public const String MEMBER_ID = "member_id";
            public const String SESSION_ID = "session_id";
            public const String AUTH_ID = "auth_id";

            public static IEnumerable<string> GetEnumerable()
            {
                yield return MEMBER_ID;
                yield return SESSION_ID;
                yield return AUTH_ID;
            }
        }
    }
}
