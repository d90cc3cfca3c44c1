/*
 * Wraps one exam summary for display in an exam list panel. The constructor copies the summary
 * fields and replaces null question and correct counts with 0. It then computes the correct-answer
 * rate and the two colors that depend on it, once only, so they do not follow later changes to the
 * copied fields. The term and deadline properties instead parse TermFrom and TermTo again on every
 * read. The start and result commands are plain settable properties that the creator of the object
 * fills in.
 */
using System;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.JukenKisoApp.Models;
using Microsoft.Maui.Graphics;
using jp.co.zenvilia.JukenKisoApp.Definitions;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
    /// <summary>
    /// 受験基礎ドリル画面の試験固有データ表示用データ
    /// </summary>
    public class ExamListPanelDislpayData : ExamInfoSummaryData
    {
        /// <summary>
        /// 日付表示形式
        /// </summary>
        private const string TERM_FORMAT_DISP = "M/d";
        
        /// <summary>
        /// 問題数の入力値（null時は0を設定）
        /// </summary>
        public double QuestionCountNoNull { get; private set; }
        
        /// <summary>
        /// 正解した問題数の入力値（null時は0を設定）
        /// </summary>
        public double CorrectCountNoNull { get; private set; }
        
        /// <summary>
        /// 試験有効期限（FROM）
        /// </summary>
        public string TermFromForDisp
        {
            get
            {
                // TermFrom must match year-month-day hour:minute:second with fixed '-' and ':'
                // separators. A match is shown as month/day without leading zeros, and anything
                // that fails to parse shows as an empty string.
                if (DateTimeUtil.TryParseExact(this.TermFrom, "yyyy'-'MM'-'dd HH':'mm':'ss", out DateTime term))
                {
                    return term.ToString(TERM_FORMAT_DISP);
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// 試験有効期限（TO）
        /// </summary>
        public string TermToForDisp
        {
            get
            {
                // Uses the same pattern and empty-string fallback as TermFromForDisp, applied to
                // TermTo.
                if (DateTimeUtil.TryParseExact(this.TermTo, "yyyy'-'MM'-'dd HH':'mm':'ss", out DateTime term))
                {
                    return term.ToString(TERM_FORMAT_DISP);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 締切間近（現在より、1ヶ月以内が、締切日となっている場合）
        /// </summary>
        public bool HasDeadLineNear
        {
            // The reference point is AppStateModel's BizDate, not the device clock. Both ends are
            // inclusive, so a deadline equal to BizDate, or exactly 30 days after it, counts as
            // near. A past deadline, or one that fails to parse, gives false.
            get
            {
                // 試験有効期限（TO）
                if (DateTimeUtil.TryParseExact(this.TermTo, "yyyy'-'MM'-'dd HH':'mm':'ss", out DateTime term))
                {
                    // 締切前かつ（「現在の日付」＋「30日」がtermを超えていない場合）
                    return AppStateModel.Instance.BizDate <= term && term <= AppStateModel.Instance.BizDate.AddDays(30);
                }
                return false;
            }
        }
        
        /// <summary>
        /// 試験について解答済みかどうか
        /// </summary>
        public bool HasWorked => !string.IsNullOrEmpty(LastDoneDate);


        /// <summary>
        /// 推定正答率から算出された正答率(計算結果の%表示をしたい場合はこちら) 
        /// </summary>
        public int CorrectAnswerRate { get; private set; }

        /// <summary>
        /// 正答率に応じて表示されるボーダーカラー
        /// 未回答・-49%:薄い赤  50-99%:薄い黄  100%:薄い青
        /// </summary>
        public Color CorrectAnswerRateBorderStroke { get; private set; }

        /// <summary>
        /// 正答率に応じて表示されるテキスト（テキストが白の時は背景：青）
        /// 未回答・-49%:赤  50-99%:黄  100%:白
        /// </summary>
        public Color CorrectAnswerRateBorderTextColor { get; private set; }

        /// <summary>
        /// 試験開始/前回途中からつづきから開始ボタンを押下するためのコマンド
        /// </summary>
        public Command StartExamCommand { get; set; }

        /// <summary>
        /// 結果確認ボタンを押下するためのコマンド
        /// </summary>
        public Command CheckResultCommand { get; set; }


        /// <summary>
        /// ExamListPanelDislpayData コンストラクタ
        /// </summary>
        /// <param name="response">試験情報（試験コード、タイトル、解答時間、前回解答日、合格ライン、締切日、問題数、回答結果数）</param>
        public ExamListPanelDislpayData(ExamInfoSummaryData response)
        {
            this.ExamCd = response.ExamCd;
            this.ExamName = response.ExamName;
            this.TimeLimit = response.TimeLimit;
            this.LastDoneDate = response.LastDoneDate;
            this.WorkingTime = response.WorkingTime;
            this.TermFrom = response.TermFrom;
            this.TermTo = response.TermTo;
            this.QuestionCount = response.QuestionCount;
            this.CorrectCount = response.CorrectCount;


            // Null counts become 0. They are held as double so that the rate division below is not
            // integer division of the counts.
            QuestionCountNoNull = response.QuestionCount.GetValueOrDefault();
            CorrectCountNoNull = response.CorrectCount.GetValueOrDefault();
            // The cast truncates toward zero: 7 correct of 9 gives 700 / 9 = 77.7…, stored as 77.
            // With no questions the rate is set to 0 instead of dividing by zero.
            CorrectAnswerRate = QuestionCountNoNull > 0 ? (int)((CorrectCountNoNull * 100) / QuestionCountNoNull) : 0;
            // Both colors use the already truncated rate, so 99.9% lands in the 50-99 band and not
            // in the 100 band.
            CorrectAnswerRateBorderStroke = GetCorrectAnswerRateBorderStroke(CorrectAnswerRate, LastDoneDate);
            CorrectAnswerRateBorderTextColor = GetCorrectAnswerRateBorderTextColor(CorrectAnswerRate, LastDoneDate);
        }

        /// <summary>
        /// 枠線属性に設定する正答率ごとの色(未回答・-49%:薄い赤,50-99%:薄い黄,100%:薄い青)
        /// </summary>
        /// <param name="achievementRate">正答率</param>
        /// <param name="LastDoneDate">最後に解いた日付</param>
        /// <returns></returns>
        private Color GetCorrectAnswerRateBorderStroke(int achievementRate, string LastDoneDate)
        {
            // Only a null LastDoneDate counts as not done here; an empty string falls through to
            // the rate bands. Any rate of 100 or more takes the last branch, including a correct
            // count above the question count.
            if (LastDoneDate == null || achievementRate < 50) return AppColor.SubunitPanelProgressLightRed;
            else if (50 <= achievementRate && achievementRate < 100) return AppColor.SubunitPanelProgressLightYellow;
            else return AppColor.SubunitPanelProgressLightBlue;
        }
        /// <summary>
        /// 正答率ごとに枠線付きラベルの中のテキストに設定する色(未回答・-49%:赤,50-99%:黄,100%:白 ※白の場合は背景が青くなる)
        /// </summary>
        /// <param name="achievementRate">正答率</param>
        /// <param name="LastDoneDate">最後に解いた日付</param>
        /// <returns></returns>
        private Color GetCorrectAnswerRateBorderTextColor(int achievementRate, string LastDoneDate)
        {
            // Uses the same band limits as the stroke color, so the text and border colors always
            // come from the same band.
            if (LastDoneDate == null || achievementRate < 50) return AppColor.SubunitPanelProgressRed;
            else if (50 <= achievementRate && achievementRate < 100) return AppColor.SubunitPanelProgressYellow;
            else return Colors.White;
        }
    }
}
