using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// クラウドアセンブリ用データ一括取得APIのレスポンス結果
    /// </summary>
    public class KzemiVariousGetResponseResult
    {
        /// <summary>
        /// 初期設定情報
        /// </summary>
        [JsonPropertyName("initialSetting")]
        public KzemiVariousInitialSetting InitialSetting { get; set; }

        /// <summary>
        /// 新着有無確認情報
        /// </summary>
        [JsonPropertyName("newArrivalsPresenceOrAbsence")]
        public KzemiVariousNewArrivalsPresenceOrAbsence NewArrivalsPresenceOrAbsence { get; set; }

        /// <summary>
        /// 最新相談BOX情報
        /// </summary>
        [JsonPropertyName("latestAdviceBox")]
        public KzemiVariousLatestAdviceBox LatestAdviceBox { get; set; }

        /// <summary>
        /// 学習設定情報
        /// </summary>
        [JsonPropertyName("learningSetting")]
        public KzemiVariousLearningSetting LearningSetting { get; set; }

        /// <summary>
        /// 実力診断テスト対象ふり返り情報
        /// </summary>
        [JsonPropertyName("routineTestTargetLookingBack")]
        public List<KzemiVariousRoutineTestTargetLookingBack> RoutineTestTargetLookingBack { get; set; }
    }

    /// <summary>
    /// 初期設定情報
    /// </summary>
    public class KzemiVariousInitialSetting
    {
        /// <summary>
        /// 利用許諾確認有無情報
        /// </summary>
        [JsonPropertyName("useTermsAgreementPresenceOrAbsenceInformation")]
        public KzemiVariousUseTermsAgreementPresenceOrAbsenceInformation UseTermsAgreementPresenceOrAbsenceInformation { get; set; }

        /// <summary>
        /// アプリの状態
        /// </summary>
        [JsonPropertyName("stateCode")]
        public string StateCode { get; set; }

        /// <summary>
        /// 会員が設定したニックネーム
        /// </summary>
        [JsonPropertyName("nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// 学習目標設定登録の有無
        /// </summary>
        [JsonPropertyName("learningTargetSettingRegistrationPresenceOrAbsence")]
        public string LearningTargetSettingRegistrationPresenceOrAbsence { get; set; }

        /// <summary>
        /// ラインフレンド登録情報
        /// </summary>
        [JsonPropertyName("lineFriendRegistrationInformation")]
        public KzemiVariousLineFriendRegistrationInformation LineFriendRegistrationInformation { get; set; }
    }

    /// <summary>
    /// 利用許諾確認有無情報
    /// </summary>
    public class KzemiVariousUseTermsAgreementPresenceOrAbsenceInformation
    {
        /// <summary>
        /// KVSキー1
        /// </summary>
        [JsonPropertyName("useTermsAgreementPresenceOrAbsenceKvsKey1")]
        public string UseTermsAgreementPresenceOrAbsenceKvsKey1 { get; set; }

        /// <summary>
        /// KVSキー2
        /// </summary>
        [JsonPropertyName("useTermsAgreementPresenceOrAbsenceKvsKey2")]
        public string UseTermsAgreementPresenceOrAbsenceKvsKey2 { get; set; }

        /// <summary>
        /// KVSキー3
        /// </summary>
        [JsonPropertyName("useTermsAgreementPresenceOrAbsenceKvsKey3")]
        public string UseTermsAgreementPresenceOrAbsenceKvsKey3 { get; set; }

        /// <summary>
        /// 利用許諾確認有無
        /// </summary>
        [JsonPropertyName("useTermsAgreementPresenceOrAbsence")]
        public string UseTermsAgreementPresenceOrAbsence { get; set; }
    }

    /// <summary>
    /// ラインフレンド登録情報
    /// </summary>
    public class KzemiVariousLineFriendRegistrationInformation
    {
        /// <summary>
        /// KVSキー1
        /// </summary>
        [JsonPropertyName("lineFriendRegistrationKvsKey1")]
        public string LineFriendRegistrationKvsKey1 { get; set; }

        /// <summary>
        /// KVSキー2
        /// </summary>
        [JsonPropertyName("lineFriendRegistrationKvsKey2")]
        public string LineFriendRegistrationKvsKey2 { get; set; }

        /// <summary>
        /// KVSキー3
        /// </summary>
        [JsonPropertyName("lineFriendRegistrationKvsKey3")]
        public string LineFriendRegistrationKvsKey3 { get; set; }

        /// <summary>
        /// ラインフレンド登録Kvs値
        /// </summary>
        [JsonPropertyName("lineFriendRegistrationKvsValue")]
        public string LineFriendRegistrationKvsValue { get; set; }
    }

    /// <summary>
    /// 新着有無確認情報
    /// </summary>
    public class KzemiVariousNewArrivalsPresenceOrAbsence
    {
        /// <summary>
        /// あかペン先生
        /// </summary>
        [JsonPropertyName("akapen")]
        public string Akapen { get; set; }

        /// <summary>
        /// 成績
        /// </summary>
        [JsonPropertyName("assessment")]
        public string Assessment { get; set; }

        /// <summary>
        /// プランナーチャット
        /// </summary>
        [JsonPropertyName("plannerChat")]
        public string PlannerChat { get; set; }

        /// <summary>
        /// 教科相談
        /// </summary>
        [JsonPropertyName("subjectQuestion")]
        public string SubjectQuestion { get; set; }

        /// <summary>
        /// コース相談
        /// </summary>
        [JsonPropertyName("courseConsultation")]
        public string CourseConsultation { get; set; }

        /// <summary>
        /// 先輩相談
        /// </summary>
        [JsonPropertyName("seniorConsultation")]
        public string SeniorConsultation { get; set; }

        /// <summary>
        /// ホーム情報情報
        /// </summary>
        [JsonPropertyName("homeInfoInformation")]
        public KzemiVariousNewArrivalsPresenceOrAbsenceHomeInfo HomeInfoInformation { get; set; }
        /// <summary>
        /// 相談BOX情報
        /// </summary>
        [JsonPropertyName("adviceBoxInformation")]
        public KzemiVariousNewArrivalsPresenceOrAbsenceAdviceBoxInfo AdviceBoxInformation { get; set; }
    }

    /// <summary>
    /// ホーム情報情報
    /// </summary>
    public class KzemiVariousNewArrivalsPresenceOrAbsenceHomeInfo
    {
        /// <summary>
        /// KVSキー1
        /// </summary>
        [JsonPropertyName("infoLastReadingDayTimeKvsKey1")]
        public string InfoLastReadingDayTimeKvsKey1 { get; set; }

        /// <summary>
        /// KVSキー2
        /// </summary>
        [JsonPropertyName("infoLastReadingDayTimeKvsKey2")]
        public string InfoLastReadingDayTimeKvsKey2 { get; set; }

        /// <summary>
        /// KVSキー3
        /// </summary>
        [JsonPropertyName("infoLastReadingDayTimeKvsKey3")]
        public string InfoLastReadingDayTimeKvsKey3 { get; set; }

        /// <summary>
        /// ホーム情報
        /// </summary>
        [JsonPropertyName("homeInfo")]
        public string HomeInfo { get; set; }
    }

    /// <summary>
    /// 相談BOX情報
    /// </summary>
    public class KzemiVariousNewArrivalsPresenceOrAbsenceAdviceBoxInfo
    {
        /// <summary>
        /// KVSキー1
        /// </summary>
        [JsonPropertyName("adviceBoxKvsKey1")]
        public string AdviceBoxKvsKey1 { get; set; }

        /// <summary>
        /// KVSキー2
        /// </summary>
        [JsonPropertyName("adviceBoxKvsKey2")]
        public string AdviceBoxKvsKey2 { get; set; }

        /// <summary>
        /// KVSキー3
        /// </summary>
        [JsonPropertyName("adviceBoxKvsKey3")]
        public string AdviceBoxKvsKey3 { get; set; }

        /// <summary>
        /// 相談BOX
        /// </summary>
        [JsonPropertyName("adviceBox")]
        public string AdviceBox { get; set; }
    }

    /// <summary>
    /// 最新相談BOX情報
    /// </summary>
    public class KzemiVariousLatestAdviceBox
    {
        /// <summary>
        /// 情報区分
        /// </summary>
        [JsonPropertyName("infoClass")]
        public string InfoClass { get; set; }

        /// <summary>
        /// 情報ID
        /// </summary>
        [JsonPropertyName("infoID")]
        public int InfoID { get; set; }

        /// <summary>
        /// 既読フラグ
        /// </summary>
        [JsonPropertyName("readFlag")]
        public string ReadFlag { get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        [JsonPropertyName("title")]
        public string Title { get; set; }

        /// <summary>
        /// 表示用テキスト
        /// </summary>
        [JsonPropertyName("listForDisplayText")]
        public string ListForDisplayText { get; set; }

        /// <summary>
        /// 発信日時
        /// </summary>
        [JsonPropertyName("transmissonDayTime")]
        public string TransmissonDayTime { get; set; }

        /// <summary>
        /// 発信者名
        /// </summary>
        [JsonPropertyName("senderName")]
        public string SenderName { get; set; }

        /// <summary>
        /// アイコンURL
        /// </summary>
        [JsonPropertyName("iconUrl")]
        public string IconUrl { get; set; }
    }

    /// <summary>
    /// 学習設定情報
    /// </summary>
    public class KzemiVariousLearningSetting
    {
        /// <summary>
        /// 学習設定登録有無
        /// </summary>
        [JsonPropertyName("learningSettingRegistrationPresenceOrAbsence")]
        public string LearningSettingRegistrationPresenceOrAbsence { get; set; }

        /// <summary>
        /// 合格戦略診断
        /// </summary>
        [JsonPropertyName("passingStrategyDiagnosis")]
        public string PassingStrategyDiagnosis { get; set; }
    }

    /// <summary>
    /// 実力診断テスト対象ふり返り情報
    /// </summary>
    public class KzemiVariousRoutineTestTargetLookingBack
    {
        /// <summary>
        /// 受講回数
        /// </summary>
        [JsonPropertyName("testTimesNumber")]
        public string TestTimesNumber { get; set; }

        /// <summary>
        /// 開始日曜日
        /// </summary>
        [JsonPropertyName("startSunday")]
        public string StartSunday { get; set; }

        /// <summary>
        /// 終了日曜日
        /// </summary>
        [JsonPropertyName("endSunday")]
        public string EndSunday { get; set; }

        /// <summary>
        /// 判定区分
        /// </summary>
        [JsonPropertyName("testStateKubun")]
        public string TestStateKubun { get; set; }

        /// <summary>
        /// 判定区分名
        /// </summary>
        [JsonPropertyName("testStateKubunName")]
        public string TestStateKubunName { get; set; }

        /// <summary>
        /// 目標区分
        /// </summary>
        [JsonPropertyName("targetSettingStateKubun")]
        public string TargetSettingStateKubun { get; set; }

        /// <summary>
        /// 目標区分名
        /// </summary>
        [JsonPropertyName("targetSettingStateKubunName")]
        public string TargetSettingStateKubunName { get; set; }

        /// <summary>
        /// ふり返り登録有無
        /// </summary>
        [JsonPropertyName("lookingBackRegistrationPresenceOrAbsence")]
        public string LookingBackRegistrationPresenceOrAbsence { get; set; }
    }
}
