/*
 * Fetches the signed-in member's course list from the Aws API and keeps its Subjects list as Data,
 * exposed as Courses. The single instance is created on first access.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    public class CoursesMasterManager : DataManagerBase<List<CoursesMasterSubjectInfo>>, IContentLoadable
    {
        private static CoursesMasterManager singletonInstance;

        /// <summary>
        /// The null-coalescing assignment creates the instance on first read and returns the cached
        /// one after that.
        /// </summary>
        public static CoursesMasterManager Instance => singletonInstance ?? (singletonInstance = new CoursesMasterManager());

        public List<CoursesMasterSubjectInfo> Courses => Data;

        private CoursesMasterManager()
        {
        }

        public async Task<bool> LoadAsync()
        {
            try
            {
                // The member is identified by the encrypted member id held by the Aws client, so
                // that id must be set before loading.
                var request = new GetCoursesApiRequest()
                {
                    MemberId = KzemiApi.Aws.EncryptedMemberId
                };

                // Each load replaces Data with the response's Subjects list.
                Data = (await KzemiApi.Aws.GetCoursesAsync(request)).Subjects;
                return true;
            }
            catch (Exception)
            {
                // Failures propagate to the caller and are not turned into false.
                throw;
            }
        }
    }
}
