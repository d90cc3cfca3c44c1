/*
 * Request bundle for the university master call. It builds a JSON-RPC request with empty
 * parameters and exposes the university list from the response.
 */
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class UnivInfoGetRequestBundle : BaeApiRequestBundle<UniversityInfoGetRequest, UniversityInfoGetResponse>
    {
        /// <summary>
        /// Each new bundle gets its own GUID id, and the JSON-RPC version is read from the Bae
        /// preferences at construction.
        /// </summary>
        public UnivInfoGetRequestBundle(): base()
        {
            this.Request = new UniversityInfoGetRequest()
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new UniversityInfoGetRequestParam() {  }
            };
        }

        /// <summary>
        /// 大学情報マスタ
        /// </summary>
        public IList<Data.UnivInfo> UnivInfo => this.Response?.Result?.UniversityInformation;
    }
}
