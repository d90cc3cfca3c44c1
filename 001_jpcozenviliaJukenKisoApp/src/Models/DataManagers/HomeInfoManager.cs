/*
 * Fetches the member's home screen data from the API and keeps the response as the singleton's
 * data, read through Response. A caller may set BreakSubunit before LoadAsync to have it sent with
 * the request.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class HomeInfoManager : DataManagerBase<GetHomeInfoApiResponse>, IContentLoadable
    {
        private static HomeInfoManager singletonInstance = null;
        public static HomeInfoManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new HomeInfoManager();
                }
                return singletonInstance;
            }
        }
        private HomeInfoManager() : base() { }

        public GetHomeInfoApiResponse Response
        {
            get
            {
                return Data;
            }
        }

        /// <summary>
        /// Kept between loads. This class never resets it, so a value set here goes into every
        /// later request until a caller sets it back to null.
        /// </summary>
        public BreakSubunit BreakSubunit;

        public async Task<bool> LoadAsync()
        {
            try
            {
                var request = new GetHomeInfoApiRequest() { MemberId = Aws.EncryptedMemberId };
                // When the field is null, the request's own BreakSubunit is left as the request
                // type initialises it.
                if(BreakSubunit != null) 
                {
                    request.BreakSubunit = BreakSubunit;
                }
                var response = await Aws.GetHomeInfoAsync(request);
                
                Data = response;

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
