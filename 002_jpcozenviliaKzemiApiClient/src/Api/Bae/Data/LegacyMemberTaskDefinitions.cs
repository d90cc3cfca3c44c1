namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 旧アプリToDoの完了フラグ
    /// </summary>
    public enum LegacyMemberTaskCompleteFlg
    {
        /// <summary> 未完了 </summary>
        Incomplete = 0,
        /// <summary> 完了 </summary>
        Complete,
    }

    /// <summary>
    /// 旧アプリToDoの終日フラグ
    /// </summary>
    public enum LegacyMemberTaskAllDayFlg
    {
        /// <summary> 時刻指定 </summary>
        NotAllDay = 0,
        /// <summary> 終日 </summary>
        AllDay,
    }

    /// <summary>
    /// 旧アプリToDoの期限フラグ
    /// </summary>
    public enum LegacyMemberTaskTimeLimitFlg
    {
        /// <summary> 期限なし </summary>
        timeLimitOff = 0,
        /// <summary> 期限あり </summary>
        timeLimitOn,
    }

    /// <summary>
    /// 旧アプリToDoのアラームフラグ
    /// </summary>
    public enum LegacyMemberTaskAlarmFlg
    {
        /// <summary> アラームなし </summary>
        AlarmOff = 0,
        /// <summary> アラームあり </summary>
        AlarmOn,
    }

    /// <summary>
    /// 旧アプリToDoの優先度
    /// </summary>
    public enum LegacyMemberTaskPriority
    {
        /// <summary> 通常 </summary>
        Normal = 0,
        /// <summary> 重要 </summary>
        Preference,
    }

    /// <summary>
    /// 旧アプリToDoの色
    /// </summary>
    public enum LegacyMemberTaskColor
    {
        /// <summary> 指定なし </summary>
        None = 0,
        /// <summary> 赤 </summary>
        Red,
        /// <summary> 青 </summary>
        Blue,
        /// <summary> 黄 </summary>
        Yellow,
        /// <summary> 緑 </summary>
        Green,
        /// <summary> 茶 </summary>
        Brown,
    }

    /// <summary>
    /// 旧アプリToDoの編集種別
    /// </summary>
    public enum LegacyMemberTaskEditType
    {
        /// <summary> 指定なし </summary>
        None = 0,
        /// <summary> フラグのみ </summary>
        FlgOnly,
        /// <summary> フラグと日時 </summary>
        FlgAndDateTime,
    }

    /// <summary>
    /// 旧アプリToDoの登録元
    /// </summary>
    public enum LegacyMemberTaskType
    {
        /// <summary> アプリで登録 </summary>
        App = 0,
        /// <summary> たままる </summary>
        Tamamaru,
        /// <summary> ゼミ </summary>
        Zemi,
    }

    /// <summary>
    /// 旧アプリToDoの診断結果
    /// </summary>
    public enum LegacyMemberTaskShindanResultState
    {
        /// <summary> 指定なし </summary>
        None = 0,
        /// <summary> 通常 </summary>
        Normal,
        /// <summary> α </summary>
        Alpha,
        /// <summary> β </summary>
        Beta,
        /// <summary> γ </summary>
        Gamma,
    }

    /// <summary>
    /// 削除要求できるToDo
    /// </summary>
    public interface ITaskDeletable
    {
        /// <summary>
        /// ToDoID
        /// </summary>
        string TaskID { get; set; }
    }
}
