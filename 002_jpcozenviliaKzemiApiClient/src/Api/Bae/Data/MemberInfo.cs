/*
 * Defines the JSON response shape for the app's member information and contains no logic of its
 * own. MemberInfo carries member-level codes plus two lists. LatestContractSchoolYearUnit holds
 * MemberInfoContractSchoolYearUnit items, each with MemberInfoSubjectInfo entries that in turn
 * list MemberInfoKarteAcquisitionCondition items. ContractMmUnit holds MemberInfoContractMmUnit
 * items with flatter MemberInfoContractMmUnitSubjectInfo entries. Every scalar, including flags,
 * counts and dates, is a string, so callers parse and compare codes themselves. No property has an
 * initializer, so a key absent from the JSON leaves its property null, lists included.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    #region 非推奨
    /// <summary>
    /// アプリ用会員情報取得
    /// 非推奨
    /// </summary>
    public class MemberInfo
    {
        /// <summary>
        /// 会員ID(連携キーで指定したもの)
        /// </summary>
        [JsonPropertyName("memberId")]
        public string MemberId { get; set; }
        /// <summary>
        /// 生年月日
        /// </summary>
        [JsonPropertyName("birthday")]
        public string Birthday { get; set; }
        /// <summary>
        /// 商品系列コード
        /// (各講座ごとのコード 99: その他(テスト系商材等))
        /// </summary>
        [JsonPropertyName("productLineCode")]
        public string ProductLineCode { get; set; }
        /// <summary>
        /// 現年度(学習可能期間の判定で使う学年年度、年度切替日で自動更新)
        /// </summary>
        [JsonPropertyName("currentSchoolYearCode")]
        public string CurrentSchoolYearCode { get; set; }
        /// <summary>
        /// 現年度月
        /// (現年度年月、教材を渡す月を管理するやつ,毎月25日すぎ頃に次月にしている,更新日)
        /// </summary>
        [JsonPropertyName("currentYearMonthNo")]
        public string CurrentYearMonthNo { get; set; }
        /// <summary>
        /// 直近契約毎月送付本数(会員が10月から中学3年を商材している場合は、（契約毎月送付本数＋送付分母）*科目数*2=1本数を送付している場合は10など)
        /// </summary>
        [JsonPropertyName("latestContractMonthlyVolume")]
        public string LatestContractMonthlyVolume { get; set; }
        /// <summary>
        /// 在籍中県コード
        /// </summary>
        [JsonPropertyName("residePrefectureCode")]
        public string ResidePrefectureCode { get; set; }
        /// <summary>
        /// 付録地域コード
        /// </summary>
        [JsonPropertyName("appendixPrefectureCode")]
        public string AppendixPrefectureCode { get; set; }
        /// <summary>
        /// 授業受験モード
        /// (1:授業 9:受験、1科目複数契約でそれぞれの科目で授業と受験の両方を選択することは不可)
        /// </summary>
        [JsonPropertyName("lessonEntranceExamMode")]
        public string LessonEntranceExamMode { get; set; }
        /// <summary>
        /// 退会区分
        /// (0:継続会員 1:退会済会員)
        /// </summary>
        [JsonPropertyName("withdrawKubun")]
        public string WithdrawKubun { get; set; }
        /// <summary>
        /// 詰め込み教材延長利用フラグ
        /// (0:利用しない 1:利用する。詰め込み教材が存在しない商品系列及び会員は除いて'0'を返却するフラグ、来年度の2月中に夏イチが教材到達無かったら"１"になる、２月中に瞬間的に１にしたら、初めて夏イチが見れる)
        /// </summary>
        [JsonPropertyName("seminarExtendFlag")]
        public string SeminarExtendFlag { get; set; }
        /// <summary>
        /// 教材作成困難者フラグ
        /// (0:それ以外 1:教材作成困難者で当会員向けに新規教材作成がされない場合)
        /// 
        /// 詰め込み教材が存在しない商品系列及び会員は除いて'0'を返却するフラグ、来年度の2月中に夏イチが教材到達無かったら"１"になる、２月中に瞬間的に１にしたら、初めて夏イチが見れる
        /// </summary>
        [JsonPropertyName("difficultPrivateFlag")]
        public string DifficultPrivateFlag { get; set; }
        /// <summary>
        /// 翌月発送完了フラグ
        /// (0:教材発送継続中 1:翌月発送完了)
        /// </summary>
        [JsonPropertyName("nextMonthShippingDoneFlag")]
        public string NextMonthShippingDoneFlag { get; set; }
        /// <summary>
        /// 現年度月が10月以上の場合は150月以下のテキスト番号が入、現年度月＋150の契約が存在する場合はその契約の内容を返却
        /// </summary>
        [JsonPropertyName("latestContractSchoolYearUnit")]
        public List<MemberInfoContractSchoolYearUnit> LatestContractSchoolYearUnit { get; set; }
        /// <summary>
        /// 年月ユニット
        /// (使用月数*商品割引分だけ契約が作成される。対象年度に存在する年月ユニット情報を配列で返す。)
        /// </summary>
        [JsonPropertyName("contractMmUnit")]
        public List<MemberInfoContractMmUnit> ContractMmUnit { get; set; }
    }

    /// <summary>
    /// 直近契約年度ユニット
    /// </summary>
    public class MemberInfoContractSchoolYearUnit
    {
        /// <summary>
        /// 年度
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public string SchoolYearCode { get; set; }
        /// <summary>
        /// 契約月間送付本数
        /// </summary>
        [JsonPropertyName("contractMonthlyVolume")]
        public string ContractMonthlyVolume { get; set; }
        /// <summary>
        /// 年度内付録地域が複数にまたがる場合は翌月クエリ実行時(翌月頭の約5日間運用)にずれて切り替わる
        /// </summary>
        [JsonPropertyName("appendixPrefectureCode")]
        public string AppendixPrefectureCode { get; set; }
        /// <summary>
        /// 発送完了フラグ
        /// (当年度の請求確定日後で発送中かつ教材発送継続中も1として運用する,'歌詞カード'の設定)
        /// </summary>
        [JsonPropertyName("shippingDoneFlag")]
        public string ShippingDoneFlag { get; set; }
        /// <summary>
        /// 教材作成困難者フラグ
        /// (0:それ以外 1:教材作成困難者で当会員向けに新規教材作成がされない場合,'2年進研３年マスターフラグ'の設定)
        /// </summary>
        [JsonPropertyName("difficultPrivateFlag")]
        public string DifficultPrivateFlag { get; set; }
        /// <summary>
        /// Each element is one subject under this school-year unit; the subject code, per-subject
        /// monthly volume, withdrawal code and karte conditions live on MemberInfoSubjectInfo, not
        /// here. A missing JSON value leaves this list null rather than empty, so check it before
        /// iterating.
        /// </summary>
        [JsonPropertyName("subjectInformation")]
        public List<MemberInfoSubjectInfo> SubjectInformation { get; set; }
    }

    /// <summary>
    /// 年月ユニット
    /// </summary>
    public class MemberInfoContractMmUnit
    {
        /// <summary>
        /// 年度
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public string SchoolYearCode { get; set; }
        /// <summary>
        /// 契約月間送付本数  
        /// </summary>
        [JsonPropertyName("contractMonthlyVolume")]
        public string ContractMonthlyVolume { get; set; }
        /// <summary>
        /// コード定義は別紙参⑫
        /// </summary>
        [JsonPropertyName("appendixPrefectureCode")]
        public string AppendixPrefectureCode { get; set; }
        /// <summary>
        /// 授業受験モード
        /// (1:授業 9:受験 科ごとに明細テーブル持ちなので1科目複数契約でそれぞれの科目で授業受験が出来る)
        /// </summary>
        [JsonPropertyName("lessonEntranceExamMode")]
        public string LessonEntranceExamMode { get; set; }
        /// <summary>
        /// 発送完了フラグ
        /// (当年度の請求確定日後で発送中且つ教材発送継続中も１として運用する '歌詞カード'の設定)
        /// </summary>
        [JsonPropertyName("shippingDoneFlag")]
        public string ShippingDoneFlag { get; set; }
        /// <summary>
        /// 教材作成困難者フラグ
        /// (0:それ以外 1:教材作成困難者で当会員向けに新規教材作成がされない場合  '2年進研３年マスターフラグ'の設定)
        /// </summary>
        [JsonPropertyName("difficultPrivateFlag")]
        public string DifficultPrivateFlag { get; set; }
        /// <summary>
        /// 契約終了年月
        /// </summary>
        [JsonPropertyName("contractEndYmd")]
        public string ContractEndYmd { get; set; }
        /// <summary>
        /// 手動設定フラグ
        /// </summary>
        [JsonPropertyName("decisionType")]
        public string DecisionType { get; set; }
        /// <summary>
        /// 契約時発送確定状態
        /// </summary>
        [JsonPropertyName("contractShippingStateKubun")]
        public string ContractShippingStateKubun { get; set; }
        /// <summary>
        /// 現在の発送確定状態
        /// </summary>
        [JsonPropertyName("shippingStateKubun")]
        public string ShippingStateKubun { get; set; }
        /// <summary>
        /// Uses a different element type from the school-year unit's list of the same JSON name.
        /// MemberInfoContractMmUnitSubjectInfo holds textbook, course, level, plan and
        /// decision-school fields directly, with no nested condition list and no per-subject volume
        /// or withdrawal code. Each list must deserialize into its own type, since unmatched JSON
        /// keys are skipped without error.
        /// </summary>
        [JsonPropertyName("subjectInformation")]
        public List<MemberInfoContractMmUnitSubjectInfo> SubjectInformation { get; set; }
    }
    #endregion

    #region 推奨
    /// <summary>
    /// 教科情報
    /// </summary>
    public class MemberInfoSubjectInfo
    {
        /// <summary>
        /// 教科コード
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }
        /// <summary>
        /// 契約科別月間送付本数
        /// </summary>
        [JsonPropertyName("subjectEachContractMonthlyVolume")]
        public string SubjectEachContractMonthlyVolume { get; set; }
        /// <summary>
        /// '1'は今年度退会がセットされるし毎年1月の最終日に10月デースの契約中かつ退会の人は'0'に戻しているからこの運用では多分使われない('0'がセットされた時点で送ってない判定)
        /// </summary>
        [JsonPropertyName("withdrawKubun")]
        public string WithdrawKubun { get; set; }
        /// <summary>
        /// 歌詞カード取得条件
        /// </summary>
        [JsonPropertyName("karteAcquisitionCondition")]
        public List<MemberInfoKarteAcquisitionCondition> KarteAcquisitionCondition { get; set; }
    }

    /// <summary>
    /// 歌詞カード取得条件
    /// </summary>
    public class MemberInfoKarteAcquisitionCondition
    {
        /// <summary>
        /// A condition has no subject code of its own; the subject it applies to is the enclosing
        /// MemberInfoSubjectInfo element.
        /// </summary>
        [JsonPropertyName("karteCategory")]
        public string KarteCategory { get; set; }
        /// <summary>
        /// A monthly volume delivered as a string, like the other volume fields in this file; parse
        /// it before any numeric comparison, because string ordering puts "10" before "9".
        /// </summary>
        [JsonPropertyName("karteAcquisitionContractMonthlyVolume")]
        public string KarteAcquisitionContractMonthlyVolume { get; set; }
        /// <summary>
        /// textbookType through decisionSchoolCourse use the same seven JSON names as
        /// MemberInfoContractMmUnitSubjectInfo, so both types read identical keys for these fields.
        /// </summary>
        [JsonPropertyName("textbookType")]
        public string TextbookType { get; set; }
        /// <summary>
        /// Course, level and plan are separate flat strings; nothing here validates them or ties
        /// them to one another.
        /// </summary>
        [JsonPropertyName("course")]
        public string Course { get; set; }
        [JsonPropertyName("level")]
        public string Level { get; set; }
        [JsonPropertyName("plan")]
        public string Plan { get; set; }
        /// <summary>
        /// The three decision-school fields are independent strings, not a nested object, so a JSON
        /// object at any of these keys would fail deserialization.
        /// </summary>
        [JsonPropertyName("decisionSchool")]
        public string DecisionSchool { get; set; }
        [JsonPropertyName("decisionSchoolSubject")]
        public string DecisionSchoolSubject { get; set; }
        [JsonPropertyName("decisionSchoolCourse")]
        public string DecisionSchoolCourse { get; set; }
    }

    /// <summary>
    /// 会員の契約年月ユニットの教科情報
    /// </summary>
    public class MemberInfoContractMmUnitSubjectInfo
    {
        /// <summary>
        /// Identifies the subject for this month unit's entry; unlike MemberInfoSubjectInfo, the
        /// entry carries no monthly volume or withdrawal code.
        /// </summary>
        [JsonPropertyName("subjectCode")]
        public string SubjectCode { get; set; }
        /// <summary>
        /// These fields share names with MemberInfoKarteAcquisitionCondition, but here they
        /// describe the contracted subject itself rather than a condition under a subject.
        /// </summary>
        [JsonPropertyName("textbookType")]
        public string TextbookType { get; set; }
        [JsonPropertyName("course")]
        public string Course { get; set; }
        /// <summary>
        /// Level, like course and plan, is an opaque code string; no default is applied, so a
        /// missing key stays null rather than empty.
        /// </summary>
        [JsonPropertyName("level")]
        public string Level { get; set; }
        [JsonPropertyName("plan")]
        public string Plan { get; set; }
        /// <summary>
        /// decisionSchool, decisionSchoolSubject and decisionSchoolCourse arrive as separate
        /// strings; a missing key leaves only that one property null.
        /// </summary>
        [JsonPropertyName("decisionSchool")]
        public string DecisionSchool { get; set; }
        [JsonPropertyName("decisionSchoolSubject")]
        public string DecisionSchoolSubject { get; set; }
        [JsonPropertyName("decisionSchoolCourse")]
        public string DecisionSchoolCourse { get; set; }
    }
    #endregion
}
