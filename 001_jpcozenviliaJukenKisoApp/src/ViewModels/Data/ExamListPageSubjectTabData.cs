/*
 * Builds the display data for one subject tab of the exam list. It copies the subject code, name
 * and exam list from an API subject response. Each exam is wrapped in an ExamListPanelDislpayData
 * that gets the two commands passed in, so every panel in the tab reports to the same start and
 * result handlers.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
    /// <summary>
    /// 受験基礎ドリル画面科目タブ表示データ
    /// </summary>
    public class ExamListPageSubjectTabData : GetExamsApiResponseSubject
    {
        /// <summary>
        /// 科目タブ領域の幅
        /// </summary>
        public double SubjectItemWidth { get; set; }
        
        /// <summary>
        /// 試験データ
        /// </summary>
        public List<ExamListPanelDislpayData> ExamDispData { get; set; }

        /// <summary>
        /// ExamListPageSubjectTabDataのコンストラクタ
        /// </summary>
        /// <param name="response">科目ごとの試験情報</param>
        /// <param name="startExamCommand">試験開始（前回途中からつづきから開始含む）</param>
        /// <param name="checkResultCommand">結果確認</param>
        public ExamListPageSubjectTabData(GetExamsApiResponseSubject response, Command startExamCommand, Command checkResultCommand)
        {
            this.SubjectCd = response.SubjectCd;
            this.SubjectName = response.SubjectName;
            this.Exams = response.Exams;
            // The width starts at 0, and nothing in this class computes it.
            SubjectItemWidth = 0;

            // 表示用データ
            ExamDispData = new List<ExamListPanelDislpayData>();
            // A null exam list leaves ExamDispData as an empty list rather than null, so a binding
            // to it always finds a list.
            if (response.Exams != null)
            {
                foreach (var exam in response.Exams)
                {
                    ExamDispData.Add(new ExamListPanelDislpayData(exam)
                    {
                        // パネルに対したボタン操作を受付けるコマンドの設定
                        StartExamCommand = startExamCommand,
                        CheckResultCommand = checkResultCommand
                    });
                }
            }
        }
    }
}
