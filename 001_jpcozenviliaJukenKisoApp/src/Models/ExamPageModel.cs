using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// テスト一覧画面のModel
    /// </summary>
    public class ExamPageModel : BaseModel
    {
        /// <summary>
        /// 教科タブ1つ分の幅を計算します。
        /// </summary>
        /// <param name="subjectCount">教科数</param>
        public double CalcSubjectTabWidth(int subjectCount)
        {
            // Same as the unit-select tabs: the screen width less 20 dp of padding, in
            // device-independent units, split evenly between the subjects.
            var displayInfo = Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo;
            var tabSpaceWidth = (displayInfo.Width - 20d * displayInfo.Density) / displayInfo.Density;
            return subjectCount > 0 ? tabSpaceWidth / subjectCount : tabSpaceWidth;
        }

        /// <summary>
        /// テストの詳細を取得します。
        /// </summary>
        /// <param name="subjectCd">教科コード</param>
        /// <param name="examCd">テストコード</param>
        public async Task<ExamInfoDetailData> GetExamInfoDetail(string subjectCd, string examCd)
        {
            ExamInfoDetailManager.Instance.SetRequestParameter(subjectCd, examCd);
            await DataManagerLoader.LoadParallel(ExamInfoDetailManager.Instance);
            return ExamInfoDetailManager.Instance.ExamInfo;
        }
    }
}
