/*
 * Builds a JSON-RPC effort point request with default params. It adds no result accessor, and
 * Response is protected, so the reply is reachable only from within the class hierarchy.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class EffortPointGetRequestBundle : BaeApiRequestBundle<EffortPointGetRequest, EffortPointGetResponse>
    {
        public EffortPointGetRequestBundle()
        {
            this.Request = new EffortPointGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new EffortPointGetRequestParam(),
            };
        }
    }
}
