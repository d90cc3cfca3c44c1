/*
 * Fetches the member's history data from the API using the encrypted member id and keeps the whole
 * response as the singleton's data, exposed through Response. Response is null until LoadAsync
 * succeeds.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class HistoryDataManager : DataManagerBase<GetHistoryDataApiResponse>, IContentLoadable
    {
        private static HistoryDataManager singletonInstance = null;
        public static HistoryDataManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new HistoryDataManager();
                }
                return singletonInstance;
            }
        }
        private HistoryDataManager() : base() { }

        public GetHistoryDataApiResponse Response
        {
            get
            { 
                return Data;
            }
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                var request = new GetHistoryDataApiRequest() { MemberId = Aws.EncryptedMemberId };
                var response = await Aws.GetHistoryDataAsync(request);
                // Assigned only after the call returns. A failed request therefore leaves the
                // earlier response in place, and the exception reaches the caller unchanged
                // through the rethrow.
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
