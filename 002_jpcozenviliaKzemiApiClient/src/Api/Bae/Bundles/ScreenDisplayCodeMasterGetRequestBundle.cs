/*
 * Builds a ScreenDisplayCodeMasterGet request with no parameters of its own. MasterInfo returns
 * the master information list from the stored Response. It is null before a Response with a Result
 * arrives.
 */
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// ScreenDisplayCodeMasterGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class ScreenDisplayCodeMasterGetRequestBundle :
        BaeApiRequestBundle<ScreenDisplayCodeMasterGetRequest, ScreenDisplayCodeMasterGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScreenDisplayCodeMasterGetRequestBundle()
        {
            // As in the nickname lookup, Params is an empty object rather than null.
            Request = new ScreenDisplayCodeMasterGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new ScreenDisplayCodeMasterGetRequestParam { }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///レスポンスから取得できた画面表示コードマスター情報
        /// </summary>
        public List<Data.ScreenDisplayCodeMasterInfo> MasterInfo => Response?.Result?.ScreenDisplayCodeMasterInformation;

        #endregion
    }
}
