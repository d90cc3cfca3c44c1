/*
 * Fetches detail for one exam from the Aws API. SetRequestParameter must be called first to build
 * the request from a subject code, an exam code and the encrypted member id. LoadAsync then sends
 * that stored request and keeps the response's ExamInfo as Data.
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
    public class ExamInfoDetailManager : DataManagerBase<ExamInfoDetailData>, IContentLoadable
    {
        private static ExamInfoDetailManager singletonInstance;
        public static ExamInfoDetailManager Instance => singletonInstance ?? (singletonInstance = new ExamInfoDetailManager());

        public ExamInfoDetailData ExamInfo => Data;

        /// <summary>
        /// Public field. It stays set between loads, so calling LoadAsync again re-fetches the same
        /// exam until the parameters change.
        /// </summary>
        public GetExamInfoApiRequest Request;

        private ExamInfoDetailManager()
        {
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                // Without a prior SetRequestParameter there is nothing to send, and the load
                // reports false rather than throwing.
                if (Request == null) return false;

                // The response is reduced to its ExamInfo part; everything else in it is
                // discarded.
                Data = (await KzemiApi.Aws.GetExamInfoAsync(Request)).ExamInfo;
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetRequestParameter(string subjectCd, string examCd)
        {
            // The member id is read now, so a later change to the encrypted id only takes effect
            // after this is called again.
            Request = new GetExamInfoApiRequest
            {
                MemberId = KzemiApi.Aws.EncryptedMemberId,
                SubjectCd = subjectCd,
                ExamCd = examCd,
            };
        }
    }
}
