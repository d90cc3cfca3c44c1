/*
 * Builds a JSON-RPC token request for one URL and its access list. Once a response has been set,
 * it exposes the returned token and token name.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class AkamaiTokenGetRequestBundle : BaeApiRequestBundle<AkamaiTokenGetRequest, AkamaiTokenGetResponse>
    {
        #region constructor

        /// <summary>
        /// The id comes from StringUtil.CreateGuid. The base Equals compares only that id, so the
        /// URL and access list play no part in equality.
        /// </summary>
        public AkamaiTokenGetRequestBundle(string url, List<string> accessList)
        {
            this.Request = new AkamaiTokenGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new AkamaiTokenGetRequestParam
                {
                    Url = url,
                    AccessList = accessList,
                }
            };

        }

        #endregion constructor
        #region properties

        /// <summary>
        /// Both properties read null until SetResponse has run, when the response has no result,
        /// and after Dispose.
        /// </summary>
        public string Token => this.Response?.Result?.Token;
        public string TokenName => this.Response?.Result?.TokenName;

        #endregion properties
    }
}
