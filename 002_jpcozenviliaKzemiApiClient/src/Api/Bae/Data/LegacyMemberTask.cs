/*
 * Holds a to-do record in the legacy app's JSON shape and converts it into the MemberTask request
 * model. ToMemberTaskList converts each item with ToMemberTask and, by default, reorders the
 * result through ToDefaultOrder. ToMemberTask copies text fields and turns empty strings into null
 * on the outer MemberTask. It maps each legacy enum to a code string through the four switch
 * helpers. It then fills completion, alarm and period data by parsing date strings with
 * DateTimeUtil.TryParse. A failed parse leads to a fallback rather than an exception: a minimum
 * complete date, or a task with no period.
 */
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Collections.Generic;

using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// JSON names are set explicitly, so renaming a property keeps the wire format; properties
    /// marked JsonIgnore never enter or leave the JSON and exist only in memory.
    /// </summary>
    public class LegacyMemberTask
    {
        // ToDoの一意なキーとしてTaskIdを使う(推奨)
        [JsonPropertyName("TaskId")]
        public string TaskId { get; set; } = String.Empty;

        /// <summary>
        /// 旧アプリの生成するフィールド. 互換性のためObsoleteにする.
        /// 通知設定で当IDを使わなくなったら削除可能.
        /// TaskIdを主キーにする(推奨)
        /// </summary>
        [Obsolete("互換性のためObsoleteにする. 通知設定で当IDを使わなくなったら削除可能. TaskIdを主キーにする(推奨)")]
        [JsonPropertyName("Id")]
        public int Id { get; set; } = -1;

        /// <summary>
        /// Text, SubText and ZemiText are copied unchanged into MemberTaskInfo, so null and empty
        /// values both pass through as they are.
        /// </summary>
        [JsonPropertyName("Text")]
        public String Text { get; set; }
        [JsonPropertyName("SubText")]
        public String SubText { get; set; }
        [JsonPropertyName("ZemiText")]
        public String ZemiText { get; set; }
        /// <summary>
        /// CompleteFlg decides whether CompleteDate is read at all; CompleteDate is a free string
        /// parsed in ToMemberTask, not a DateTime, so odd formats can still deserialize.
        /// </summary>
        [JsonPropertyName("CompleteFlg")]
        public LegacyMemberTaskCompleteFlg CompleteFlg { get; set; }
        [JsonPropertyName("CompleteDate")]
        public string CompleteDate { get; set; }
        /// <summary>
        /// Only the AllDay member yields "1" in ToMemberTask; every other value, including
        /// undefined ones, becomes "0".
        /// </summary>
        [JsonPropertyName("AllDayFlg")]
        public LegacyMemberTaskAllDayFlg AllDayFlg { get; set; }
        /// <summary>
        /// From and To stay strings so that missing or malformed values still deserialize;
        /// ToMemberTask treats an unparsable From as a task without a period.
        /// </summary>
        [JsonPropertyName("From")]
        public String From { get; set; }
        [JsonPropertyName("To")]
        public String To { get; set; }
        /// <summary>
        /// TimeLimit is copied only when AlarmFlg is AlarmOn; otherwise it is ignored and the
        /// converted time limit is an empty string.
        /// </summary>
        [JsonPropertyName("TimeLimit")]
        public DateTime TimeLimit { get; set; }
        [JsonPropertyName("TimeLimitFlg")]
        public LegacyMemberTaskTimeLimitFlg TimeLimitFlg { get; set; }
        [JsonPropertyName("AlarmFlg")]
        public LegacyMemberTaskAlarmFlg AlarmFlg { get; set; }
        [JsonPropertyName("Priority")]
        public LegacyMemberTaskPriority Priority { get; set; }
        [JsonPropertyName("LatestUpdateDate")]
        public DateTime LatestUpdateDate { get; set; }
        [JsonPropertyName("RegistedDate")]
        public DateTime RegistedDate { get; set; }
        [JsonPropertyName("TaskColor")]
        public LegacyMemberTaskColor TaskColor { get; set; }
        [JsonPropertyName("TamamaruID")]
        public String TamamaruID { get; set; }
        /// <summary>
        /// DefaultValue is only metadata here; with no initializer the property starts as null,
        /// which ToMemberTask maps to a null DeliveryID.
        /// </summary>
        [JsonPropertyName("ZemiId")]
        [DefaultValue("")]
        public String ZemiId { get; set; }
        [JsonPropertyName("EditType")]
        public LegacyMemberTaskEditType EditType { get; set; }
        [JsonPropertyName("TaskType")]
        public LegacyMemberTaskType TaskType { get; set; }
        [JsonPropertyName("TaskVersion")]
        [DefaultValue(null)]
        public String TaskVersion { get; set; }
        /// <summary>
        /// おでかけの時に旧アプリで意味があるフィールド
        /// </summary>
        [JsonPropertyName("HomeCategory")]
        [DefaultValue("00")]
        public String HomeCategory { get; set; } = "00";
        /// <summary>
        /// Becomes MonthNo on the outer MemberTask, where both null and empty end up as null.
        /// </summary>
        [JsonPropertyName("DistributeMonthNo")]
        [DefaultValue("")]
        public String DistributeMonthNo { get; set; }
        [JsonPropertyName("ShindanResultState")]
        public LegacyMemberTaskShindanResultState ShindanResultState { get; set; }
        [JsonPropertyName("CalendarKubunState")]
        public String CalendarKubunState { get; set; }
        [JsonPropertyName("DeliveryKubunState")]
        public String DeliveryKubunState { get; set; }
        /// <summary>
        /// 旧アプリで通知問合せから固定ページに飛ぶ時に意味があるフィールド
        /// </summary>
        [JsonPropertyName("HomeDisplayFlg")]
        [DefaultValue("0")]
        public String HomeDisplayFlg { get; set; }
        /// <summary>
        /// Starts as "0" in memory, the same default as MemberTaskInfo.UnitType, and is passed
        /// through unchanged.
        /// </summary>
        [JsonPropertyName("UnitType")]
        public String UnitType { get; set; } = "0";
        [JsonPropertyName("Url")]
        public String Url { get; set; }
        [JsonPropertyName("OpenType")]
        public String OpenType { get; set; }
        //"不明" "1" "" "SSOログイン" ""
        [JsonPropertyName("SsoFlg")]
        public String SsoFlg { get; set; }
        //"不明" "1" "ルーター電文判定" "" "ルーター電文判定(MainActivityで表示チェックが1に変更される)"
        [JsonPropertyName("SwitchFlg")]
        public String SwitchFlg { get; set; }
        [JsonPropertyName("SubjectCode")]
        public String SubjectCode { get; set; }
        /// <summary>
        /// ユニット一覧での表示チェック
        /// </summary>
        [JsonIgnore]
        public bool DispFlg { get; set; } = true;
        [JsonPropertyName("UnitId")]
        public String UnitId { get; set; }
        /// <summary>
        /// 新アプリ更新後のToDoの更新時クエリで利用.
        /// true=新アプリ更新後のアップグレード確認が必要(MemberTask/Infoに変換されてAPIリクエストされる)
        /// false=通常の新旧アプリ役割分割での機能利用中
        /// </summary>
        [JsonIgnore]
        public bool NeedsTaskUpdate { get; set; } = false;
        [JsonIgnore]
        public string RequestType { get; set; } = "0";


        /// <summary>
        /// A one-hour span; being static, it belongs to the type and is not written with any task's
        /// JSON.
        /// </summary>
        public static readonly TimeSpan DEFAULT_TIME_INTERVAL = new TimeSpan(1, 0, 0);
    }

    /// <summary>
    /// モジュールにある変換関数. ※保守性が悪いのでBAEの副作用を持つ処理は移動の事.
    /// </summary>
    public static class LegacyMemberTaskExtension
    {
        /// <summary>
        /// 互換モジュール経由のLegacyMemberTaskをMemberTaskに変換
        /// </summary>
        /// <param name="items">変換対象リスト</param>
        /// <param name="sortToDefault">
        /// true=OS既定のToDoソート(終了時刻/未設定 順)で変換済みを並び変えて返す(Legacy用以外は推奨)
        /// false=LegacyMemberTaskのソート順のまま変換して返す. 主にLegacy用
        /// </param>
        /// <returns>MemberTask変換済みリスト</returns>
        public static List<MemberTask> ToMemberTaskList(this IEnumerable<LegacyMemberTask> items, bool sortToDefault= true)
        {
            // items must be non-null; a null element fails on its first member access inside
            // ToMemberTask, because the extension method receives it as item.
            List<MemberTask> ret = new List<MemberTask>();
            foreach (var value in items)
            {
                ret.Add(value.ToMemberTask());
            }

            // With sortToDefault false the list keeps the input order, one output per input in the
            // same position.
            if(!sortToDefault)
                return ret;

            // OS既定の終了時刻/未設定 順に並び替える.
            return ret.ToDefaultOrder(); 
        }

        public static MemberTask ToMemberTask(this LegacyMemberTask item)
        {
            // Every outer string here goes through the same empty-to-null rule: DistributeMonthNo
            // "" gives MonthNo null, and HomeCategory "" also becomes null even though its
            // property default is "00". Info fields such as ZemiID are copied raw, so an empty
            // ZemiId gives DeliveryID null but Info.ZemiID "". Info.ID keeps any Id of 0 or more
            // and turns every negative Id, e.g. -5, into -1. PrdNotSetFlag starts as "0" and only
            // the period step below changes it.
            MemberTask ret = new MemberTask()
            {
                TaskID = String.IsNullOrEmpty(item.TaskId) ? null : item.TaskId,
                PrdNotSetFlag = "0",
                MonthNo = String.IsNullOrEmpty(item.DistributeMonthNo) ? null : item.DistributeMonthNo,
                TodoVersion = String.IsNullOrEmpty(item.TaskVersion) ? null : item.TaskVersion,
                HomeDisplayCategory = String.IsNullOrEmpty(item.HomeCategory) ? null : item.HomeCategory,
                HomeDisplayFlag = String.IsNullOrEmpty(item.HomeDisplayFlg) ? null : item.HomeDisplayFlg,
                SubjectDetailCode = String.IsNullOrEmpty(item.SubjectCode) ? null : item.SubjectCode,
                MasuShapeKubun = "00", //デフォルトが'00'('00'はドメイン側からクエリを拒絶されるので注意)

                DeliveryID = String.IsNullOrEmpty(item.ZemiId) ? null : item.ZemiId,
                DeliveryKubun = String.IsNullOrEmpty(item.DeliveryKubunState) ? null : item.DeliveryKubunState,
                CalendarKubun = String.IsNullOrEmpty(item.CalendarKubunState) ? null : item.CalendarKubunState,

                Info = new MemberTaskInfo()
                {
                    // 全ユーザー共通
                    ID = (item.Id > -1) ? item.Id : -1,// 無→-1で送信。旧アプリのTaskIdは通知プロバイダの制約でint型である必要がある. -1が送られた時はActivatedServiceでCreated="LEG"で生成されてくる
                    Text = item.Text,
                    SubText = item.SubText,
                    ZemiText = item.ZemiText,
                    AllDayFlag = (item.AllDayFlg == LegacyMemberTaskAllDayFlg.AllDay) ? "1" : "0",
                    TimeLimitFlag = (item.TimeLimitFlg == LegacyMemberTaskTimeLimitFlg.timeLimitOn) ? "1" : "0",
                    ImportantFlag = (item.Priority == LegacyMemberTaskPriority.Preference) ? "1" : "0",
                    LatestUpdateDate = DateTimeUtil.ToString(item.LatestUpdateDate, "yyyy/MM/dd HH:mm"),
                    RegisteredDate = DateTimeUtil.ToString(item.RegistedDate, "yyyy/MM/dd HH:mm"),
                    TaskColor = item.TaskColor.ToTaskColor(),
                    TamamaruID = item.TamamaruID,
                    ZemiID = item.ZemiId,
                    EditType = item.EditType.ToEditType(),
                    TaskType = item.TaskType.ToRegistrationFromKubun(),
                    ShindanResultState = item.ShindanResultState.ToShindanResultState(),
                    Url = item.Url,
                    OpenType = item.OpenType,
                    SsoFlag = item.SsoFlg,
                    SwitchFlag = item.SwitchFlg,
                    UnitID = item.UnitId,
                    UnitType = item.UnitType,
                }
            };
            // Completion is decided by CompleteFlg alone; an unparsable CompleteDate still yields
            // CompleteFlag "1", with DateTime.MinValue passed to SetCompleteDate.
            if (item.CompleteFlg == LegacyMemberTaskCompleteFlg.Complete)
            {
                // 対応表に無くても完了フラグは立てる
                ret.Info.CompleteFlag = "1";
                DateTime tmp;
                // 完了日付はスペック外の日付文字列をセットされて届くことがあるが例外は起こさず無視
                if (DateTimeUtil.TryParse(item.CompleteDate, out tmp))
                    ret.SetCompleteDate(tmp);
                else
                    ret.SetCompleteDate(DateTime.MinValue);
            }
            else
            {
                // The not-complete branch sets CompleteDate to null, replacing the empty-string
                // default of MemberTaskInfo.
                ret.Info.CompleteFlag = "0";
                ret.Info.CompleteDate = null;
            }

            // The time limit string is filled only for alarm tasks; TimeLimitFlag was already
            // mapped from TimeLimitFlg above, independently of this branch.
            if (item.AlarmFlg == LegacyMemberTaskAlarmFlg.AlarmOn)
            {
                ret.Info.AlarmFlag = "1";
                ret.SetTimeLimit(item.TimeLimit);
            }
            else
            {
                ret.Info.AlarmFlag = "0";
                ret.Info.TimeLimit = String.Empty;
            }

            // If From and To both parse, start and end are taken as given. If only From parses,
            // the end is one hour later, e.g. start 10:00 gives end 11:00. If From does not parse,
            // To is ignored entirely and the task is marked as having no period.
            DateTime start;
            if (DateTimeUtil.TryParse(item.From, out start))
            {
                DateTime end;
                if (DateTimeUtil.TryParse(item.To, out end))
                {
                    ret.SetStartDate(start);
                    ret.SetEndDate(end);
                }
                else // 終了日時がないので開始から1時間を期限として登録
                {
                    ret.SetStartDate(start);
                    ret.SetEndDate(start.AddHours(1));
                }
            }
            else // 開始日時がないToDoは期限未設定扱いで登録. スペック的にエラーじゃないので例外は投げない
            {
                // Start and end stay null and PrdNotSetFlag changes from "0" to "1", the value
                // MemberTask documents as no period set.
                ret.StartDate = null;
                ret.EndDate = null;
                ret.PrdNotSetFlag = "1";
            }
            return ret;
        }

        /// <summary>
        /// Produces the edit codes documented on MemberTaskInfo.EditType; any value not listed,
        /// including an undefined numeric cast, gives "0", the not-editable code.
        /// </summary>
        public static String ToEditType(this LegacyMemberTaskEditType value)
        {
            switch (value)
            {
                case LegacyMemberTaskEditType.FlgOnly:
                    return "1";
                case LegacyMemberTaskEditType.FlgAndDateTime:
                    return "2";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Normal, Alpha, Beta and Gamma give "1" to "4" in that order; every other value,
        /// including an undefined cast, falls back to "0".
        /// </summary>
        public static String ToShindanResultState(this LegacyMemberTaskShindanResultState value)
        {
            switch (value)
            {
                case LegacyMemberTaskShindanResultState.Normal:
                    return "1";
                case LegacyMemberTaskShindanResultState.Alpha:
                    return "2";
                case LegacyMemberTaskShindanResultState.Beta:
                    return "3";
                case LegacyMemberTaskShindanResultState.Gamma:
                    return "4";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Five named colours map to "1" through "5" in case order, e.g. Yellow gives "3"; any
        /// unlisted value yields "0".
        /// </summary>
        public static String ToTaskColor(this LegacyMemberTaskColor value)
        {
            switch (value)
            {
                case LegacyMemberTaskColor.Red:
                    return "1";
                case LegacyMemberTaskColor.Blue:
                    return "2";
                case LegacyMemberTaskColor.Yellow:
                    return "3";
                case LegacyMemberTaskColor.Green:
                    return "4";
                case LegacyMemberTaskColor.Brown:
                    return "5";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Produces the 0/1/2 registration codes documented on MemberTaskInfo.TaskType: Tamamaru
        /// gives "1", Zemi gives "2" and every other value gives "0".
        /// </summary>
        public static String ToRegistrationFromKubun(this LegacyMemberTaskType value)
        {
            switch (value)
            {
                case LegacyMemberTaskType.Tamamaru:
                    return "1";
                case LegacyMemberTaskType.Zemi:
                    return "2";
                default:
                    return "0";
            }
        }
    }
}
