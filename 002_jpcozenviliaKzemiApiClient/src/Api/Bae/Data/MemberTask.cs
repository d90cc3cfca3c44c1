using System;

using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// ToDo情報
    /// </summary>
    public class MemberTask : MemberTaskBase, ITaskDeletable
    {
        /// <summary>
        /// ToDoID
        /// </summary>
        [JsonPropertyName("taskID")]
        public string TaskID { get; set; }
        /// <summary>
        /// 期限未設定フラグ
        /// (フラグを０にしてお出かけから投げた時にAPI連携で入っているものだから大丈夫,
        /// toDoのボタンからfromを投げたらプロバイダの中で変えて上げるから'0',
        /// 期限未設定がONになったらstart,endが入っていないはずってバリデーションする、ほんとは0/1しか来ないんだっけ,全配信のToDoのフラグを1にしたら、フロントの動作を確認する、新規のコード作って投げる、お知らせのキーにMonthaNoが入っているから設定する、今月が１０月だったらデリバリーID＋１０月を設定する,終わったら運用に提出依頼を出す,犠打)
        /// 
        /// API連携時は主キーが「会員ID＋TaskID＋（StartDt or "9999/12/31"）」になっているから
        /// フロントからは渡さずプロバイダで投げる値を変える
        /// 0/1のみ。'0':期限設定あり '1':期限設定なし
        /// 1になったら。End項目があったら'0'に、End項目がなかったら期限設定なしに'1'
        /// 期限未設定に全配信のToDoの場合は、'1'をセットして、連携時、DBで保存している値を返す、
        /// </summary>
        [JsonPropertyName("prdNotSetFlag")]
        public string PrdNotSetFlag { get; set; }

        /// <summary>
        /// Carries only the TaskID, so a delete request sends nothing else about the item.
        /// </summary>
        public MemberTaskForDelete ToDeleteTask()
        {
            return new MemberTaskForDelete() { TaskID = this.TaskID };
        }

        /// <summary>
        /// 新アプリ更新後のToDoの更新時クエリで利用.
        /// true=新アプリ更新後のアップグレード確認が必要(MemberTask/Infoに変換されてAPIリクエストされる)
        /// false=通常の新旧アプリ役割分割での機能利用中
        /// </summary>
        [JsonIgnore]
        public bool NeedsTaskUpdate { get; set; } = false;

        /// <summary>
        /// ToDo表示可否
        /// </summary>
        [JsonIgnore]
        public bool DisplayFlag { get; set; } = true;

        /// <summary>
        /// ToDo削除要求用型へ暗黙変換
        /// </summary>
        public static implicit operator MemberTaskForDelete(MemberTask info)
        {
            // Makes a MemberTask usable directly where a delete request is expected. A null
            // MemberTask here throws NullReferenceException.
            return info.ToDeleteTask();
        }
    }

    /// <summary>
    /// ToDo削除リクエストで使う型
    /// </summary>
    public class MemberTaskForDelete : ITaskDeletable
    {
        /// <summary>
        /// ToDoID
        /// </summary>
        [JsonPropertyName("taskID")]
        public string TaskID { get; set; }
    }


    /// <summary>
    /// ToDo情報詳細
    /// </summary>
    public class MemberTaskBase
    {
        /// <summary>
        /// 年月番号
        /// </summary>
        [JsonPropertyName("monthNo")]
        public string MonthNo { get; set; }
        /// <summary>
        /// 日程開始日
        /// </summary>
        [JsonPropertyName("startDt")]
        public string StartDate { get; set; }
        /// <summary>
        /// 日程終了日
        /// </summary>
        [JsonPropertyName("endDt")]
        public string EndDate { get; set; }
        /// <summary>
        /// デリバリーID
        /// </summary>
        [JsonPropertyName("deliveryID")]
        public string DeliveryID { get; set; }
        /// <summary>
        /// 配信区分状態
        /// </summary>
        [JsonPropertyName("deliveryKubun")]
        public string DeliveryKubun { get; set; }
        /// <summary>
        /// カレンダー区分
        /// </summary>
        [JsonPropertyName("calendarKubun")]
        public string CalendarKubun { get; set; }
        /// <summary>
        /// ToDoバージョン
        /// </summary>
        [JsonPropertyName("todoVersion")]
        public string TodoVersion { get; set; }
        /// <summary>
        /// ホームカテゴリ
        /// </summary>
        [JsonPropertyName("homeDisplayCategory")]
        public string HomeDisplayCategory { get; set; }
        /// <summary>
        /// ホーム表示フラグ
        /// </summary>
        [JsonPropertyName("homeDisplayFlag")]
        public string HomeDisplayFlag { get; set; } = "0";
        /// <summary>
        /// 教科詳細コード
        /// </summary>
        [JsonPropertyName("subjectDetailCode")]
        public string SubjectDetailCode { get; set; }
        /// <summary>
        /// 桝形状区分
        /// </summary>
        [JsonPropertyName("masuShapeKubun")]
        public string MasuShapeKubun { get; set; }

        /// <summary>
        /// ToDo情報詳細
        /// </summary>
        [JsonIgnore]
        public MemberTaskInfo Info { get; set; } = new MemberTaskInfo();

        /// <summary>
        /// Info is never serialized itself; the JSON exposes it only through this string-valued
        /// taskInfo property, whose getter and setter delegate to the two helper methods.
        /// </summary>
        [Obsolete("Json.Netでのアクセスで内部利用. 直接参照・編集しないこと.")]
        [JsonPropertyName("taskInfo")]
        public String MemberTaskInfoJson
        {
            // Reading builds the string from Info each time, so changes to Info show up in the
            // next serialization.
            get { return this.GetMemberTaskInfoJson(); }
            // Writing parses the incoming string back into the task, so deserialization fills Info
            // through this setter.
            set { this.SetMemberTaskInfoJson(value); }
        }
    }

    /// <summary>
    /// ToDo情報詳細
    /// </summary>
    public class MemberTaskInfo
    {
        /// <summary>
        /// ToDo内容
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }
        /// <summary>
        /// ToDo補助文言
        /// </summary>
        [JsonPropertyName("subText")]
        public string SubText { get; set; }
        /// <summary>
        /// ゼミ表記文言
        /// </summary>
        [JsonPropertyName("zemiText")]
        public string ZemiText { get; set; }
        /// <summary>
        /// 最終更新日時
        /// </summary>
        [JsonPropertyName("latestUpdateDate")]
        public string LatestUpdateDate { get; set; }
        /// <summary>
        /// 登録日時
        /// </summary>
        [JsonPropertyName("registeredDate")]
        public string RegisteredDate { get; set; }
        /// <summary>
        /// ToDo色
        /// </summary>
        [JsonPropertyName("taskColor")]
        public string TaskColor { get; set; }
        /// <summary>
        /// たまドラID
        /// </summary>
        [JsonPropertyName("tamamaruID")]
        public String TamamaruID { get; set; }

        /// <summary>
        /// 項目単位の編集可否種別
        /// (0:変更不可 1:完了フラグのみ変更可 2:完了フラグ, 日時変更可)
        /// </summary>
        [JsonPropertyName("editType")]
        public String EditType { get; set; }
        /// <summary>
        /// ToDo登録区分
        /// (0:アプリで登録したToDo 1・2:たまドラで登録したToDo 1:本商品から対応したToDo 2:ゼミで対応したToDo)
        /// </summary>
        [JsonPropertyName("taskType")]
        public String TaskType { get; set; }
        /// <summary>
        /// 診断結果状態
        /// </summary>
        [JsonPropertyName("shindanResultState")]
        public String ShindanResultState { get; set; }
        /// <summary>
        /// 旧アプリ互換のID(未設定は-1)
        /// </summary>
        [JsonPropertyName("id")]
        public int ID { get; set; } = -1;
        /// <summary>
        /// ToDo完了フラグ
        /// </summary>
        [JsonPropertyName("completeFlg")]
        public String CompleteFlag { get; set; } = "0";
        /// <summary>
        /// ToDo完了日時
        /// </summary>
        [JsonPropertyName("completeDate")]
        public string CompleteDate { get; set; } = string.Empty;
        /// <summary>
        /// ToDo終日フラグ
        /// (0:終日ToDoでない 1:終日ToDo)
        /// </summary>
        [JsonPropertyName("allDayFlg")]
        public string AllDayFlag { get; set; } = "0";
        /// <summary>
        /// ToDo期限時刻
        /// </summary>
        [JsonPropertyName("timeLimit")]
        public string TimeLimit { get; set; } = string.Empty;
        /// <summary>
        /// ToDo期限フラグ
        /// </summary>
        [JsonPropertyName("timeLimitFlg")]
        public String TimeLimitFlag { get; set; } = "0";
        /// <summary>
        /// アラームフラグ
        /// </summary>
        [JsonPropertyName("alarmFlg")]
        public String AlarmFlag { get; set; } = "0";
        /// <summary>
        /// 重要フラグ
        /// (0:重要ではない 1:重要)
        /// </summary>
        [JsonPropertyName("importantFlg")]
        public String ImportantFlag { get; set; } = "0";
        /// <summary>
        /// ゼミ登録ID
        /// </summary>
        [JsonPropertyName("zemiId")]
        public String ZemiID { get; set; } = string.Empty;
        /// <summary>
        /// 連携URL
        /// </summary>
        [JsonPropertyName("url")]
        public string Url { get; set; }
        /// <summary>
        /// ユニットID
        /// </summary>
        [JsonPropertyName("unitId")]
        public string UnitID { get; set; }
        /// <summary>
        /// 遷移ページ種別
        /// </summary>
        [JsonPropertyName("unitType")]
        public String UnitType { get; set; } = "0";

        /// <summary>
        /// サーバーオープン種別
        /// </summary>
        [JsonPropertyName("openType")]
        public String OpenType { get; set; }
        //"不明" "1" "" "SSOログイン" ""
        [JsonPropertyName("ssoFlg")]
        public String SsoFlag { get; set; }
        //"不明" "1" "ルーター電文判定" "" "ルーター電文判定(MainActivityで表示チェックが1に変更される)"
        [JsonPropertyName("switchFlg")]
        public String SwitchFlag { get; set; }
    }

    /// <summary>
    /// Delivery calendar entries share the base fields, including the taskInfo string form of Info,
    /// and add a line and a school-year code.
    /// </summary>
    public class MemberTaskDeliveryCalendarInfo : MemberTaskBase
    {
        /// <summary>
        /// 参加予定
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }
        /// <summary>
        /// 参照年度
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public string SchoolYearCode { get; set; }
    }
}
