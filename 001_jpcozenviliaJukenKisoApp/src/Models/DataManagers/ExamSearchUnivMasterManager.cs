/*
 * Looks up universities by name through the API and caches the result list, so that a university's
 * faculty list can later be found by code. SearchUnivName must be set before LoadAsync, which
 * sends it along with the university version from the app configuration. GetGakubuList then
 * searches whatever list that load stored.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class ExamSearchUnivMasterManager : DataManagerBase<List<ExamSearchUnivMasterUnivInfo>>, IContentLoadable
    {
        private static ExamSearchUnivMasterManager singletonInstance = null;
        public static ExamSearchUnivMasterManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new ExamSearchUnivMasterManager();
                }
                return singletonInstance;
            }
        }
        private ExamSearchUnivMasterManager() : base() { }

        public string SearchUnivName { get; set; }


        public List<ExamSearchUnivMasterUnivInfo> UnivList
        {
            get
            {
                return Data;
            }
        }

        /// <summary>
        /// Returns the GakubuList of the first university whose UnivCd equals univCd by ordinal
        /// comparison. It returns null when SearchUnivName is null or empty (even if a list was
        /// loaded earlier), when nothing is loaded, or when no code matches.
        /// </summary>
        public List<ExamSearchUnivMasterGakubuInfo> GetGakubuList(string univCd) 
        {
            if (!string.IsNullOrEmpty(SearchUnivName))
            {
                if (Data?.Count > 0) 
                {
                    foreach(var univ in Data) 
                    {
                        if (string.Equals(univCd, univ.UnivCd)) return univ.GakubuList;
                    }
                }
            }

            return null;
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                Data = await Aws.SearchUnivAsync(SearchUnivName, AppConfigManager.Instance.TargetVersion.Api.UnivVersion, false);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
