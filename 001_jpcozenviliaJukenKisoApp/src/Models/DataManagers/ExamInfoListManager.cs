/*
 * Fetches the member's exams, grouped by subject, from the API and keeps them as the shared
 * singleton's data, with each subject's exams ordered by start time. Callers run LoadAsync first
 * and then read Subjects, which stays null until a load succeeds.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class ExamInfoListManager : DataManagerBase<List<GetExamsApiResponseSubject>>, IContentLoadable
    {
        private static ExamInfoListManager singletonInstance = null;
        /// <summary>
        /// Created on first access and reused afterwards, so every caller sees the same loaded
        /// list.
        /// </summary>
        public static ExamInfoListManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new ExamInfoListManager();
                }
                return singletonInstance;
            }
        }
        private ExamInfoListManager() : base() { }

        public List<GetExamsApiResponseSubject> Subjects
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
                var request = new GetExamsApiRequest() { MemberId = Aws.EncryptedMemberId };
                var response = await Aws.GetExamsAsync(request);

                // セットしようとしているExams確認
                foreach (var newSubject in response.Subjects)
                {
                    // Subjects that are null, or whose exam list is null or empty, are left as
                    // they are.
                    if (newSubject?.Exams?.Count > 0)
                    {
                        // Sorts in place with the earliest TermFrom first. ParseExact throws a
                        // FormatException on any value not in exactly this form, such as one
                        // without the seconds part. That exception passes out through the rethrow,
                        // and Data keeps its earlier value because it is assigned only after this
                        // loop.
                        newSubject.Exams.Sort((a, b) => 
                            DateTime.Compare(
                                DateTime.ParseExact(a.TermFrom, "yyyy'-'MM'-'dd HH':'mm':'ss", System.Globalization.CultureInfo.InvariantCulture),
                                DateTime.ParseExact(b.TermFrom, "yyyy'-'MM'-'dd HH':'mm':'ss", System.Globalization.CultureInfo.InvariantCulture)));
                    }
                }

                Data = response.Subjects;

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
