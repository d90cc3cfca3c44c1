/*
 * Extension methods that sum per-subunit counts over a list of units for totals shown per large
 * item. Each one walks every unit's Subunits in two nested loops. An empty list gives 0, but a
 * null list or null Subunits throws. The question, correct and clear totals include every subunit,
 * while the incorrect and nigate totals skip subunits whose LastDoneDate is null.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions
{
    /// <summary>
    /// 単元情報拡張メソッド
    /// </summary>
    public static class UnitInfoExtension
    {
        //単元情報から問題数・正解数・不正解数・まちがえ中数・クリア数を取得する
        //大項目ごとの表示に、問題数・正解数・不正解数・まちがえ中数・クリア数の合計を表示する
        //その値に使用する
        //0件の場合は0を返す
        //合計を計算する
        /// <summary>
        /// 問題数の合計を取得する
        /// </summary>
        public static int GetTotalQuestionCount(this List<UnitInfo> unitInfos)
        {
            int questionTotal = 0;
            foreach (UnitInfo unitInfo in unitInfos)
            {
                foreach (SubunitInfo subunitInfo in unitInfo.Subunits)
                {
                    // Counted for every subunit, answered or not.
                    questionTotal +=subunitInfo.QuestionCount;
                }
            }

            return questionTotal;
        }
        /// <summary>
        /// 正解数の合計を取得する
        /// </summary>
        public static int GetTotalCorrectCount(this List<UnitInfo> unitInfos)
        {
            int correctCount = 0;
            foreach (UnitInfo unitInfo in unitInfos)
            {
                foreach (SubunitInfo subunitInfo in unitInfo.Subunits)
                {
                    correctCount += subunitInfo.CorrectCount;
                }
            }

            return correctCount;
        }
        /// <summary>
        /// 不正解数の合計を取得する
        /// </summary>
        public static int GetTotalIncorrectCount(this List<UnitInfo> unitInfos)
        {
            int totalIncorrect = 0;
            foreach (UnitInfo unitInfo in unitInfos)
            {
                foreach (SubunitInfo subunitInfo in unitInfo.Subunits)
                {
                    // Example: a done subunit with 10 questions and 7 correct adds 3, while a
                    // subunit never done adds 0 rather than 10.
                    if (subunitInfo.LastDoneDate != null)  //解答済み
                        totalIncorrect += subunitInfo.QuestionCount - subunitInfo.CorrectCount;
                }
            }
            return totalIncorrect;
        }
        /// <summary>
        ///  まちがえ中数の合計を取得する
        /// </summary>
        public static int GetTotalNigateCount(this List<UnitInfo> unitInfos)
        {
            int totalNigate = 0;
            foreach (UnitInfo unitInfo in unitInfos)
            {
                foreach (SubunitInfo subunitInfo in unitInfo.Subunits)
                {
                    // Example: a done subunit with 10 questions and 4 cleared adds 6; never-done
                    // subunits are left out.
                    if (subunitInfo.LastDoneDate != null)  //解答済み
                        totalNigate += subunitInfo.QuestionCount - subunitInfo.ClearCount;
                }
            }
            return totalNigate;
        }
        /// <summary>
        /// クリア数の合計を取得する
        /// </summary>
        public static int GetTotalClearCount(this List<UnitInfo> unitInfos)
        {
            int totalClear = 0;
            foreach (UnitInfo unitInfo in unitInfos)
            {
                foreach (SubunitInfo subunitInfo in unitInfo.Subunits)
                {
                    // Never-done subunits are included here, so clear plus nigate totals need not
                    // equal the question total.
                    totalClear += subunitInfo.ClearCount;
                }
            }
            return totalClear;
        }
    }
}
