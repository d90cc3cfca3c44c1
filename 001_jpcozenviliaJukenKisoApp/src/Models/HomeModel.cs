/*
 * Exposes the home screen's data as a singleton created on first access, and all its read-only
 * properties delegate to HomeInfoManager.Instance.Response, so they return null until a load has
 * filled it. LoadHomeInfoAsync copies the break subunit from the user settings into
 * HomeInfoManager before loading, so the manager holds the current break state when it loads.
 * IsCheckedBreakSubunit is the only state kept on this class, and only Clear resets it.
 * ConvertToSubunitInfo maps one displayed subunit to a SubunitInfo.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// ホーム画面Model
    /// </summary>
    public class HomeModel : BaseModel
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static HomeModel singletonInstance;

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static HomeModel Instance
        {
            get
            {
                // The instance is created on first access and reused afterwards, so
                // IsCheckedBreakSubunit keeps its value across screens until Clear is called.
                if (singletonInstance == null)
                {
                    singletonInstance = new HomeModel();
                }

                return singletonInstance;
            }
        }

        /// <summary>
        /// 中断している単元の確認済みフラグ
        /// </summary>
        public bool IsCheckedBreakSubunit { get; set; }

        /// <summary>
        /// ホーム画面の概要
        /// </summary>
        public HomeInfoSummary Summary => HomeInfoManager.Instance.Response?.Summary;

        /// <summary>
        /// 中断している単元有無
        /// </summary>
        public bool ExistsBreakSubunit => System.String.IsNullOrEmpty(HomeInfoManager.Instance.Response?.BreakSubunitExists) ? false : System.String.Equals(HomeInfoManager.Instance.Response?.BreakSubunitExists, "1");

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private HomeModel()
        {
        }

        /// <summary>
        /// ホームモデルの初期化
        /// </summary>
        public void Clear()
        {
            // Only this flag is reset; the response already loaded into HomeInfoManager stays as
            // it is.
            IsCheckedBreakSubunit = false;
        }

        /// <summary>
        /// 次の単元
        /// </summary>
        public SubunitDisplayInfo NextUnit => HomeInfoManager.Instance.Response?.NextUnit;

        /// <summary>
        /// 復習ボックスリスト
        /// </summary>
        public List<SubunitDisplayInfo> ReviewUnits => HomeInfoManager.Instance.Response?.ReviewUnits;

        /// <summary>
        /// ホーム情報の更新
        /// </summary>
        public async Task LoadHomeInfoAsync()
        {
            var breakSubunit = UserSettingManager.Instance.UserSetting?.BreakSubunit;
            // When the settings hold no break subunit, the manager's value is set to null so a
            // value from an earlier call does not remain.
            if (breakSubunit != null)
            {
                // Copies the four codes into a new BreakSubunit instead of passing the settings
                // object itself.
                HomeInfoManager.Instance.BreakSubunit = new BreakSubunit
                {
                    SubjectCd = breakSubunit.SubjectCd,
                    CourseCd = breakSubunit.CourseCd,
                    UnitCd = breakSubunit.UnitCd,
                    SubunitCd = breakSubunit.SubunitCd,
                };
            }
            else
            {
                HomeInfoManager.Instance.BreakSubunit = null;
            }

            // Loading happens after BreakSubunit is assigned, so the manager holds the current
            // value when it loads; the properties above then read the new Response.
            await DataManagerLoader.LoadParallel(HomeInfoManager.Instance);
        }

        /// <summary>
        /// 次の単元の有無確認
        /// </summary>
        /// <returns></returns>
        public bool IsExistNextUnit()
        {
            return HomeInfoManager.Instance.Response?.NextUnit != null;
        }

        /// <summary>
        /// 抽出単元リストの有無確認
        /// </summary>
        /// <returns></returns>
        public bool IsExistReviewUnits()
        {
            // A null Response or a null list makes the lifted comparison false, so both count as
            // having no review units.
            return HomeInfoManager.Instance.Response?.ReviewUnits?.Count > 0;
        }

        /// <summary>
        /// SubunitInfoに変換
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public SubunitInfo ConvertToSubunitInfo(SubunitDisplayInfo info)
        {
            // info must not be null. CompleteFlg is 1 only when every question is cleared:
            // QuestionNum 10 with ClearCount 10 gives 1, and ClearCount 9 gives 0. ComplateDate is
            // always an empty string.
            return new SubunitInfo
            {
                SubunitCd = info.SubunitCd,
                SubunitName = info.SubunitName,
                QuestionCount = info.QuestionNum,
                CorrectCount = info.CorrectCount,
                TimeUpCount = info.TimeUpCount,
                AnxietyCount = info.AnxietyCount,
                ClearCount = info.ClearCount,
                LastDoneDate = info.LastDoneDate,
                CompleteFlg = info.QuestionNum == info.ClearCount ? 1 : 0,
                ComplateDate = "",
            };
        }

        /// <summary>
        /// 中断UI確認用のダミー単元結果を登録
        /// </summary>
        public async Task SetSubUnitresultDummy()
        {
            // Saves three single-question results one after another through the shared
            // SubunitResultManager; each save is awaited before the next SetRequestParameter call
            // on that same instance.
            var List1 = new List<SubunitQuestionRequestMaster>
            {
                new SubunitQuestionRequestMaster { QuestionCd = "E100200101", Result = 0, TimeUpFlg = 0, AnxietyFlg = 0, WorkingTime = 0 },
            };
            SubunitResultManager.Instance.SetRequestParameter("E", "E1", "E1002", "E1002001", List1);
            await DataManagerLoader.SaveParallel(SubunitResultManager.Instance);


            var List2 = new List<SubunitQuestionRequestMaster>
            {
                new SubunitQuestionRequestMaster { QuestionCd = "E100200201", Result = 1, TimeUpFlg = 1, AnxietyFlg = 0, WorkingTime = 0 },
            };
            SubunitResultManager.Instance.SetRequestParameter("E", "E1", "E1002", "E1002002", List2);
            await DataManagerLoader.SaveParallel(SubunitResultManager.Instance);


            var List3 = new List<SubunitQuestionRequestMaster>
            {
                new SubunitQuestionRequestMaster { QuestionCd = "E100200301", Result = 1, TimeUpFlg = 0, AnxietyFlg = 1, WorkingTime = 0 },
            };
            SubunitResultManager.Instance.SetRequestParameter("E", "E1", "E1002", "E1002003", List3);
            await DataManagerLoader.SaveParallel(SubunitResultManager.Instance);
        }
    }
}
