/*
 * Holds the evaluation criteria master, downloaded from under AppConfigManager's
 * TargetVersion.CdnUrl. That means the app config must be loaded with a matching version before
 * LoadAsync runs. Two lookups read the loaded data. The first returns a course's exam criteria by
 * university course code. The second maps an achievement item key to its numeric threshold. Both
 * scan lists with Find, so the first entry with a matching key is used.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    /// <summary>
    /// 評価基準データ保持用クラス
    /// </summary>
    public class EvaluationCriteriaManager : DataManagerBase<EvaluationCriteria>, IContentLoadable
    {
        /// <summary>
        /// Singletonインスタンス
        /// </summary>
        private static EvaluationCriteriaManager singletonInstance;

        /// <summary>
        /// Singletonインスタンス取得
        /// </summary>
        public static EvaluationCriteriaManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new EvaluationCriteriaManager();
                }
                return singletonInstance;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private EvaluationCriteriaManager()
        {
        }

        /// <summary>
        /// 達成度の閾値一覧
        /// </summary>
        public List<AchievementThresholdItem> AchievementThresholds => Data?.AchievementThresholds;

        /// <summary>
        /// 大学学部に対応した試験の評価基準を取得する
        /// </summary>
        /// <param name="univCourseCd"></param>
        /// <returns></returns>
        public ExamEvaluationCriteriaData GetExamEvaluationCriteria(string univCourseCd)
        {
            // Each null-conditional step lets this return null when nothing is loaded, there is no
            // criteria list, or no entry has the given course code.
            return Data?.EvaluationCriterias?.Find(item => string.Equals(item.UnivCourseCd, univCourseCd))?.ExamEvaluationCriterias;
        }

        /// <summary>
        /// 達成度項目の閾値を取得する
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetThreshholdValue(string key)
        {
            // AchievementThresholds is dereferenced without a null check, so call this only after
            // a load that supplied a threshold list. A key with no matching item yields 0.
            return AchievementThresholds.Find(item => string.Equals(item.AchievementItem, key))?.Threshold ?? 0;
        }

        /// <summary>
        /// 評価基準ファイルを読み込む
        /// </summary>
        public async Task<bool> LoadAsync()
        {
            try
            {
                // Each call downloads the file again and replaces Data wholesale.
                Data = await KzemiApi.Cdn.RequestAsync<EvaluationCriteria>(new Uri(AppConfigManager.Instance.TargetVersion.CdnUrl + "/master/evaluation_criteria/evaluation_criteria.json"));
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
