using System;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// KVSGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class KvsGetRequestBundle : BaeApiRequestBundle<KvsGetRequest, KvsGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appliId"></param>
        /// <param name="kvsKey1"></param>
        public KvsGetRequestBundle(string appliId, string kvsKey1)
            : this(appliId, kvsKey1, string.Empty, string.Empty)
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appliId"></param>
        /// <param name="kvsKey1"></param>
        /// <param name="kvsKey2"></param>
        public KvsGetRequestBundle(string appliId, string kvsKey1, string kvsKey2)
            : this(appliId, kvsKey1, kvsKey2, string.Empty)
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appliId"></param>
        /// <param name="kvsKey1"></param>
        /// <param name="kvsKey2"></param>
        /// <param name="kvsKey3"></param>
        public KvsGetRequestBundle(string appliId, string kvsKey1, string kvsKey2, string kvsKey3)
        {
            // The shorter constructors pass string.Empty for the keys they leave out, and
            // ContainsKey depends on that. Each request gets a new Id from CreateGuid.
            Request = new KvsGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new KvsGetRequestParam
                {
                    AppliID = appliId,
                    KvsKey1 = kvsKey1,
                    KvsKey2 = kvsKey2,
                    KvsKey3 = kvsKey3
                }
            };
        }

        /// <summary>
        /// リクエストパラメータの会員IDを設定
        /// </summary>
        /// <remarks>基底クラスのメソッドを再定義しています</remarks>
        /// <param name="memberId"></param>
        public override void SetMemberId(string memberId)
        {
            // MemberID is not set in the constructor; it is sent only if this method is called.
            Request.Params.MemberID = memberId;
        }

        #endregion

        #region Public Propertie

        /// <summary>
        /// アプリケーションID取得
        /// </summary>
        public string AppliId => Request.Params.AppliID;

        /// <summary>
        /// Key1 取得
        /// </summary>
        public string Key1 => Request.Params.KvsKey1;

        /// <summary>
        /// Key2 取得
        /// </summary>
        public string Key2 => Request.Params.KvsKey2;

        /// <summary>
        /// Key3 取得
        /// </summary>
        public string Key3 => Request.Params.KvsKey3;

        /// <summary>
        /// 取得したValue
        /// </summary>
        public string Value => Response.Result.KvsValue;

        /// <summary>
        /// レスポンスで取得できたBizDate
        /// </summary>
        public string BizDateString => Response.Result.BizDate;

        /// <summary>
        /// レスポンスから BizDate をDateTime型で取得を試行
        /// </summary>
        /// <param name="bizDate">取得したBizDate</param>
        /// <returns>取得に成功すれば true </returns>
        public bool TryGetBizDate(out DateTime bizDate)
        {
            // Value and BizDateString read Response.Result without null checks, so calling this
            // before a response has arrived throws. Parsing uses the current culture, and on
            // failure bizDate is DateTime.MinValue.
            return DateTime.TryParse(BizDateString, out bizDate);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// 指定したキーを保持している場合は <code>true</code> を、
        /// その他の場合は <code>false</code> を取得する。
        /// </summary>
        /// <param name="appliId"></param>
        /// <param name="key1"></param>
        /// <returns></returns>
        public bool ContainsKey(string appliId, string key1)
        {
            // This matches only a key of depth one, so a bundle built with a Key2 or Key3 never
            // matches here. Key2 and Key3 may be null or empty.
            return string.Equals(AppliId, appliId) && string.Equals(Key1, key1) &&
                string.IsNullOrEmpty(Key2) && string.IsNullOrEmpty(Key3);
        }

        /// <summary>
        /// 指定したキーを保持している場合は <code>true</code> を、
        /// その他の場合は <code>false</code> を取得する。
        /// </summary>
        /// <param name="appliId"></param>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <returns></returns>
        public bool ContainsKey(string appliId, string key1, string key2)
        {
            // This matches only a key of depth two, so Key3 must be null or empty.
            return string.Equals(AppliId, appliId) &&
                string.Equals(Key1, key1) && string.Equals(Key2, key2) &&
                string.IsNullOrEmpty(Key3);
        }

        /// <summary>
        /// 指定したキーを保持している場合は <code>true</code> を、
        /// その他の場合は <code>false</code> を取得する。
        /// </summary>
        /// <param name="appliId"></param>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="key3"></param>
        /// <returns></returns>
        public bool ContainsKey(string appliId, string key1, string key2, string key3)
        {
            // Every part is compared with ordinal string.Equals, so an empty key and a null key do
            // not count as equal here.
            return string.Equals(AppliId, appliId) &&
                string.Equals(Key1, key1) && string.Equals(Key2, key2) &&
                string.Equals(Key3, key3);
        }
        #endregion
    }
}
