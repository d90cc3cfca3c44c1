#pragma warning disable CS8618
#pragma warning disable CS8600
#pragma warning disable CS8603
#pragma warning disable CS8601

using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>大学属性情報 格納データ</summary>
    public class GapDiagUnivAttrInfo
    {
        /// <summary>大学ID</summary>
        [JsonPropertyName("universityID")] public string UniversityID { get; set; }

        /// <summary>大学区分コード</summary>
        [JsonPropertyName("universityCategoryCode")] public string UniversityCategoryCode { get; set; }

        /// <summary>目標到達点</summary>
        [JsonPropertyName("targetGtz")] public string TargetGtz { get; set; }

        /// <summary>英語試験有無アドバイスコード</summary>
        [JsonPropertyName("englishTestAdviceCode")] public string EnglishTestAdviceCode { get; set; }

        /// <summary>英語試験有無アドバイス</summary>
        [JsonPropertyName("englishTestAdvice")] public string EnglishTestAdvice { get; set; }

        /// <summary>日本語試験有無アドバイスコード</summary>
        [JsonPropertyName("japaneseTestAdviceCode")] public string JapaneseTestAdviceCode { get; set; }

        /// <summary>日本語試験有無アドバイス</summary>
        [JsonPropertyName("japaneseTestAdvice")] public string JapaneseTestAdvice { get; set; }

        /// <summary>日程区分</summary>
        [JsonPropertyName("calendarKubun")] public string CalendarKubun { get; set; }
    }

    /// <summary>選択大学アドバイス 格納データ</summary>
    public class GapDiagChoiceUnivAdvice
    {
        /// <summary>アドバイスコード</summary>
        [JsonPropertyName("adviceCode")] public string AdviceCode { get; set; }

        /// <summary>アドバイス</summary>
        [JsonPropertyName("advice")] public string Advice { get; set; }
    }

    /// <summary>教科優先順位 格納データ</summary>
    public class GapDiagSubjectPriorityOrder
    {
        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科名</summary>
        [JsonPropertyName("subjectName")] public string SubjectName { get; set; }

        /// <summary>優先順位</summary>
        [JsonPropertyName("priorityRanking")] public int PriorityRanking { get; set; }
    }

    /// <summary>学びトピック教科優先順位 格納データ</summary>
    public class GapDiagLearningSubjectPriorityOrder
    {
        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科名</summary>
        [JsonPropertyName("subjectName")] public string SubjectName { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>教科詳細名</summary>
        [JsonPropertyName("subjectDetailName")] public string SubjectDetailName { get; set; }

        /// <summary>優先順位</summary>
        [JsonPropertyName("priorityRanking")] public int PriorityRanking { get; set; }
    }

    /// <summary>GTZギャップ 格納データ</summary>
    public class GapDiagGtzGapInfo
    {
        /// <summary>総合GTZ</summary>
        [JsonPropertyName("generalGtz")] public string GeneralGtz { get; set; }

        /// <summary>総合GTZギャップ</summary>
        [JsonPropertyName("generalGtzGap")] public string GeneralGtzGap { get; set; }

        /// <summary>教科別ギャップ情報</summary>
        [JsonPropertyName("subjectGapInformation")] public List<GapDiagSubjectGapInfo> SubjectGapInformation { get; set; }
    }

    /// <summary>教科別ギャップ情報 格納データ</summary>
    public class GapDiagSubjectGapInfo
    {
        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科名</summary>
        [JsonPropertyName("subjectName")] public string SubjectName { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>教科詳細名</summary>
        [JsonPropertyName("subjectDetailName")] public string SubjectDetailName { get; set; }

        /// <summary>目標到達点</summary>
        [JsonPropertyName("targetGtz")] public string TargetGtz { get; set; }

        /// <summary>入力者GTZ</summary>
        [JsonPropertyName("inputGtz")] public string InputGtz { get; set; }

        /// <summary>ギャップ</summary>
        [JsonPropertyName("gap")] public string Gap { get; set; }
    }

    /// <summary>学びトピック教科優先順位 格納データ</summary>
    public class GapDiagLearningSubjectPriorityOrderConsiderGap
    {
        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科名</summary>
        [JsonPropertyName("subjectName")] public string SubjectName { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>教科詳細名</summary>
        [JsonPropertyName("subjectDetailName")] public string SubjectDetailName { get; set; }

        /// <summary>優先順位</summary>
        [JsonPropertyName("priorityRanking")] public string PriorityRanking { get; set; }

        /// <summary>ギャップ有無</summary>
        [JsonPropertyName("gapPresence")] public string GapPresence { get; set; }
    }

    /// <summary>重点分野アドバイス（教科別）</summary>
    public class GapDiagPriorityFieldAdviceBySubject
    {
        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科名</summary>
        [JsonPropertyName("subjectName")] public string SubjectName { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>教科詳細名</summary>
        [JsonPropertyName("subjectDetailName")] public string SubjectDetailName { get; set; }

        /// <summary>分野コード</summary>
        [JsonPropertyName("fieldCode")] public string FieldCode { get; set; }

        /// <summary>分野名</summary>
        [JsonPropertyName("fieldName")] public string FieldName { get; set; }

        /// <summary>アドバイスコード</summary>
        [JsonPropertyName("adviceCode")] public string AdviceCode { get; set; }

        /// <summary>アドバイス</summary>
        [JsonPropertyName("advice")] public string Advice { get; set; }
    }

    /// <summary>推薦解説動画URL 格納データ</summary>
    public class GapDiagRecommendedVideoUrl
    {
        /// <summary>アドバイスコード</summary>
        [JsonPropertyName("adviceCode")] public string AdviceCode { get; set; }

        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>分野コード</summary>
        [JsonPropertyName("fieldCode")] public string FieldCode { get; set; }

        /// <summary>分野名</summary>
        [JsonPropertyName("fieldName")] public string FieldName { get; set; }

        /// <summary>順番</summary>
        [JsonPropertyName("seq")] public int Seq { get; set; }

        /// <summary>動画タイトル</summary>
        [JsonPropertyName("videoTitle")] public string VideoTitle { get; set; }

        /// <summary>動画URL</summary>
        [JsonPropertyName("videoUrl")] public string VideoUrl { get; set; }
    }

    /// <summary>推薦ISデジタル教材 格納データ</summary>
    public class GapDiagRecommendedDigitalLesson
    {
        /// <summary>アドバイスコード</summary>
        [JsonPropertyName("adviceCode")] public string AdviceCode { get; set; }

        /// <summary>順番</summary>
        [JsonPropertyName("seq")] public int Seq { get; set; }

        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科名</summary>
        [JsonPropertyName("subjectName")] public string SubjectName { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>教科詳細名</summary>
        [JsonPropertyName("subjectDetailName")] public string SubjectDetailName { get; set; }

        /// <summary>分野コード</summary>
        [JsonPropertyName("fieldCode")] public string FieldCode { get; set; }

        /// <summary>分野名</summary>
        [JsonPropertyName("fieldName")] public string FieldName { get; set; }

        /// <summary>カリキュラム種別ID</summary>
        [JsonPropertyName("curriculumTypeID")] public string CurriculumTypeID { get; set; }

        /// <summary>カリキュラム名</summary>
        [JsonPropertyName("curriculumName")] public string CurriculumName { get; set; }

        /// <summary>分野ID</summary>
        [JsonPropertyName("categoryID")] public string CategoryID { get; set; }

        /// <summary>分野名</summary>
        [JsonPropertyName("categoryName")] public string CategoryName { get; set; }

        /// <summary>アプローチ基準時間</summary>
        [JsonPropertyName("approachStandardTime")] public int ApproachStandardTime { get; set; }

        /// <summary>優先順位</summary>
        [JsonPropertyName("priorityRanking")] public int PriorityRanking { get; set; }
    }
    /// <summary>デルキソ情報 格納データ</summary>
    public class GapDiagDerukisoInfo
    {
        /// <summary>アドバイスコード</summary>
        [JsonPropertyName("adviceCode")] public string AdviceCode { get; set; }

        /// <summary>順番</summary>
        [JsonPropertyName("seq")] public int Seq { get; set; }

        /// <summary>教科コード</summary>
        [JsonPropertyName("subjectCode")] public string SubjectCode { get; set; }

        /// <summary>教科詳細コード</summary>
        [JsonPropertyName("subjectDetailCode")] public string SubjectDetailCode { get; set; }

        /// <summary>分野コード</summary>
        [JsonPropertyName("fieldCode")] public string FieldCode { get; set; }

        /// <summary>デルキソ教科コード</summary>
        [JsonPropertyName("derukisoSubjectCode")] public string DerukisoSubjectCode { get; set; }

        /// <summary>デルキソ教科詳細コード</summary>
        [JsonPropertyName("derukisoSubjectDetailCode")] public string DerukisoSubjectDetailCode { get; set; }

        /// <summary>デルキソ単元コード</summary>
        [JsonPropertyName("derukisoUnitCode")] public string DerukisoUnitCode { get; set; }

        /// <summary>デルキソ小単元コード</summary>
        [JsonPropertyName("derukisoSmallUnitCode")] public string DerukisoSmallUnitCode { get; set; }

        /// <summary>単元名</summary>
        [JsonPropertyName("unitName")] public string UnitName { get; set; }

    }

    /// <summary>入試対策診断結果情報(GET) 格納データ</summary>
    public class GapDiagResultInfo
    {
        /// <summary>診断結果履歴番号</summary>
        [JsonPropertyName("diagnosisResultHistoryNumber")] public int DiagnosisResultHistoryNumber { get; set; }

        /// <summary>診断日時</summary>
        [JsonPropertyName("diagnosisDayTime")] public string DiagnosisDayTime { get; set; }

        /// <summary>選択大学情報</summary>
        [JsonPropertyName("choiceUniversityInformation")] public GapDiagChoiceUnivInfo? ChoiceUniversityInformation { get; set; }

        /// <summary>選択大学グループ情報</summary>
        [JsonPropertyName("choiceUniversityGroupInformation")] public ExamDiagChoiceUnivGroupInfoForGet? ChoiceUniversityGroupInformation { get; set; }

        /// <summary>診断用入試教科詳細情報</summary>
        [JsonPropertyName("diagnosisEntranceExamSubjectDetailInformation")] public List<ExamDiagEntranceExamSubjectDetailInfoForGet>? DiagnosisEntranceExamSubjectDetailInformation { get; set; }

        /// <summary>成績入力情報</summary>
        [JsonPropertyName("assessmentInformation")] public GapDiagAssessInfo? AssessmentInformation { get; set; }

        /// <summary>教科別強弱情報</summary>
        [JsonPropertyName("strongWeakInformation")] public List<ExamDiagStrongWeakInfoForGet>? StrongWeakInformation { get; set; }

        /// <summary>診断情報</summary>
        [JsonPropertyName("diagnosticInformation")] public GapDiagInfo DiagnosticInformation { get; set; }


    }

    /// <summary>期情報(GET)</summary>
    public class GapDiagSeasonInfo
    {
        /// <summary>期回目</summary>
        [JsonPropertyName("periodNumber")] public string PeriodNumber { get; set; }

        /// <summary>期開始日</summary>
        [JsonPropertyName("periodStartDate")] public string PeriodStartDate { get; set; }

        /// <summary>期終了日</summary>
        [JsonPropertyName("periodEndDate")] public string PeriodEndDate { get; set; }

        /// <summary>期名称</summary>
        [JsonPropertyName("periodName")] public string PeriodName { get; set; }

        /// <summary>配信予定日</summary>
        [JsonPropertyName("expectedDeliveryDate")] public string ExpectedDeliveryDate { get; set; }

        /// <summary>実装区分</summary>
        [JsonPropertyName("implementationStatus")] public string ImplementationStatus { get; set; }
    }

    /// <summary>GPM契約情報(GET) 格納データ</summary>
    public class GPMContractInfo
    {
        /// <summary>契約内部通番</summary>
        [JsonPropertyName("contractInternalSeqNumber")] public string ContractInternalSeqNumber { get; set; }

        /// <summary>ご会員通番</summary>
        [JsonPropertyName("loyalCustomerSeqNumber")] public string LoyalCustomerSeqNumber { get; set; }

        /// <summary>ラインナップコード</summary>
        [JsonPropertyName("lineupCode")] public string LineupCode { get; set; }

        /// <summary>商品群コード</summary>
        [JsonPropertyName("productLineCode")] public string ProductLineCode { get; set; }

        /// <summary>直近の速報販売商品通番</summary>
        [JsonPropertyName("latestShippingSalesProductSeqNumber")] public string LatestShippingSalesProductSeqNumber { get; set; }


        /// <summary>利用サービス受付日時</summary>
        [JsonPropertyName("useServiceReceiptDateAndHour")] public string UseServiceReceiptDateAndHour { get; set; }

        /// <summary>利用サービス開始年月日</summary>
        [JsonPropertyName("useServiceStartYmd")] public string UseServiceStartYmd { get; set; }

        /// <summary>利用サービス完了年月日</summary>
        [JsonPropertyName("useServiceCompletedYmd")] public string UseServiceCompletedYmd { get; set; }

        /// <summary>直近の速報契約通番</summary>
        [JsonPropertyName("latestShippingContractSeqNumber")] public string LatestShippingContractSeqNumber { get; set; }

        /// <summary>直近の速報契約支払通番</summary>
        [JsonPropertyName("latestShippingContractPaymentSeqNumber")] public string LatestShippingContractPaymentSeqNumber { get; set; }

        /// <summary>直近の速報契約内訳通番</summary>
        [JsonPropertyName("latestShippingContractDetailSeqNumber")] public string LatestShippingContractDetailSeqNumber { get; set; }

        /// <summary>利用サービス通番</summary>
        [JsonPropertyName("useServiceSeqNumber")] public string UseServiceSeqNumber { get; set; }

        /// <summary>契約グループ通番</summary>
        [JsonPropertyName("contractGroupSeqNumber")] public string ContractGroupSeqNumber { get; set; }

        /// <summary>契約通番</summary>
        [JsonPropertyName("contractSeqNumber")] public string ContractSeqNumber { get; set; }

        /// <summary>新システム契約通番</summary>
        [JsonPropertyName("nfContractSeqNumber")] public string NfContractSeqNumber { get; set; }

        /// <summary>販売商品形態区分</summary>
        [JsonPropertyName("salesProductAspectKubun")] public string SalesProductAspectKubun { get; set; }

        /// <summary>契約開始年月日</summary>
        [JsonPropertyName("contractStartYmd")] public string ContractStartYmd { get; set; }

        /// <summary>契約完了年月日</summary>
        [JsonPropertyName("contractCompletedYmd")] public string ContractCompletedYmd { get; set; }

        /// <summary>直近の速報年版</summary>
        [JsonPropertyName("latestShippingIssue")] public string LatestShippingIssue { get; set; }

        /// <summary>中止完了年月日</summary>
        [JsonPropertyName("stopCompletedYmd")] public string StopCompletedYmd { get; set; }

        /// <summary>解約年月日</summary>
        [JsonPropertyName("cancelYmd")] public string CancelYmd { get; set; }

        /// <summary>出荷状態区分</summary>
        [JsonPropertyName("shippingStateKubun")] public string ShippingStateKubun { get; set; }

        /// <summary>契約支払情報</summary>
        [JsonPropertyName("contractPayment")] public List<GPMContractPayment> ContractPayment { get; set; }
    }

    /// <summary>契約支払情報(GET)</summary>
    public class GPMContractPayment
    {
        /// <summary>契約支払内部通番</summary>
        [JsonPropertyName("contractPaymentInternalSeqNumber")] public string ContractPaymentInternalSeqNumber { get; set; }

        /// <summary>契約支払通番</summary>
        [JsonPropertyName("contractPaymentSeqNumber")] public string ContractPaymentSeqNumber { get; set; }

        /// <summary>休止開始年月</summary>
        [JsonPropertyName("recessStartYm")] public string RecessStartYm { get; set; }

        /// <summary>休止完了年月</summary>
        [JsonPropertyName("recessCompletedYm")] public string RecessCompletedYm { get; set; }

        /// <summary>契約内訳情報</summary>
        [JsonPropertyName("contractDetail")] public List<GPMContractDetail> ContractDetail { get; set; }
    }

    /// <summary>契約内訳情報(GET)</summary>
    public class GPMContractDetail
    {
        /// <summary>契約内訳内部通番</summary>
        [JsonPropertyName("contractDetailInternalSeqNumber")] public string ContractDetailInternalSeqNumber { get; set; }

        /// <summary>契約通番</summary>
        [JsonPropertyName("contractSeqNumber")] public string ContractSeqNumber { get; set; }

        /// <summary>契約内訳通番</summary>
        [JsonPropertyName("contractDetailSeqNumber")] public string ContractDetailSeqNumber { get; set; }

        /// <summary>新システム契約通番</summary>
        [JsonPropertyName("nfContractSeqNumber")] public string NfContractSeqNumber { get; set; }

        /// <summary>新システム契約内訳通番</summary>
        [JsonPropertyName("nfContractDetailSeqNumber")] public string NfContractDetailSeqNumber { get; set; }

        /// <summary>商品グループコード</summary>
        [JsonPropertyName("productGroupCode")] public string ProductGroupCode { get; set; }

        /// <summary>商品コード</summary>
        [JsonPropertyName("productCode")] public string ProductCode { get; set; }

        /// <summary>販売商品通番</summary>
        [JsonPropertyName("salesProductSeqNumber")] public string SalesProductSeqNumber { get; set; }

        /// <summary>付録都道府県コード</summary>
        [JsonPropertyName("appendixPrefectureCode")] public string AppendixPrefectureCode { get; set; }

        /// <summary>テキスト情報</summary>
        [JsonPropertyName("textbookInformation")] public List<GPMTextbookInfo> TextbookInformation { get; set; }

        /// <summary>費目商品情報</summary>
        [JsonPropertyName("feeProductInformation")] public List<GPMFeeProductInfo> FeeProductInformation { get; set; }

        /// <summary>無料物品情報</summary>
        [JsonPropertyName("freeProductInformation")] public List<GPMFreeProductInfo> FreeProductInformation { get; set; }

        /// <summary>その他区分情報</summary>
        [JsonPropertyName("otherDecisionTypeInformation")] public List<GPMOtherDecisionTypeInfo> OtherDecisionTypeInformation { get; set; }

        /// <summary>契約商品明細情報</summary>
        [JsonPropertyName("contractProductDetail")] public GPMContractProductDetail? ContractProductDetail { get; set; }

        /// <summary>契約出荷情報</summary>
        [JsonPropertyName("contractShipping")] public List<GPMContractShipping> ContractShipping { get; set; }
    }

    /// <summary>テキスト情報(GET)</summary>
    public class GPMTextbookInfo
    {
        /// <summary>テキスト通番</summary>
        [JsonPropertyName("textbookSeqNumber")] public string TextbookSeqNumber { get; set; }

        /// <summary>決定区分コード</summary>
        [JsonPropertyName("decisionTypeCode")] public string DecisionTypeCode { get; set; }

        /// <summary>テキスト種類</summary>
        [JsonPropertyName("textbookType")] public string TextbookType { get; set; }
    }

    /// <summary>費目商品情報(GET)</summary>
    public class GPMFeeProductInfo
    {
        /// <summary>費目商品通番</summary>
        [JsonPropertyName("feeProductSeqNumber")] public string FeeProductSeqNumber { get; set; }

        /// <summary>決定区分コード</summary>
        [JsonPropertyName("decisionTypeCode")] public string DecisionTypeCode { get; set; }

        /// <summary>費目商品種類</summary>
        [JsonPropertyName("feeProductType")] public string FeeProductType { get; set; }
    }

    /// <summary>無料物品情報(GET)</summary>
    public class GPMFreeProductInfo
    {
        /// <summary>無料物品通番</summary>
        [JsonPropertyName("freeProductSeqNumber")] public string FreeProductSeqNumber { get; set; }

        /// <summary>決定区分コード</summary>
        [JsonPropertyName("decisionTypeCode")] public string DecisionTypeCode { get; set; }

        /// <summary>無料物品種類</summary>
        [JsonPropertyName("freeProductType")] public string FreeProductType { get; set; }
    }

    /// <summary>その他区分情報(GET)</summary>
    public class GPMOtherDecisionTypeInfo
    {
        /// <summary>その他区分通番</summary>
        [JsonPropertyName("otherDecisionTypeSeqNumber")] public string OtherDecisionTypeSeqNumber { get; set; }

        /// <summary>決定区分コード</summary>
        [JsonPropertyName("decisionTypeCode")] public string DecisionTypeCode { get; set; }

        /// <summary>その他区分</summary>
        [JsonPropertyName("decisionType")] public string DecisionType { get; set; }
    }

    /// <summary>契約商品明細情報(GET)</summary>
    public class GPMContractProductDetail
    {
        /// <summary>販売商品通番</summary>
        [JsonPropertyName("salesProductSeqNumber")] public string SalesProductSeqNumber { get; set; }

        /// <summary>契約内訳年月</summary>
        [JsonPropertyName("contractDetailYm")] public string ContractDetailYm { get; set; }

        /// <summary>契約内訳番号</summary>
        [JsonPropertyName("contractDetailNumber")] public string ContractDetailNumber { get; set; }
    }

    /// <summary>契約出荷情報(GET)</summary>
    public class GPMContractShipping
    {
        /// <summary>契約出荷通番</summary>
        [JsonPropertyName("contractShippingSeqNumber")] public string ContractShippingSeqNumber { get; set; }

        /// <summary>契約出荷区分</summary>
        [JsonPropertyName("contractShippingKubun")] public string ContractShippingKubun { get; set; }

        /// <summary>契約出荷状態区分</summary>
        [JsonPropertyName("contractShippingStateKubun")] public string ContractShippingStateKubun { get; set; }

        /// <summary>販売商品形態区分</summary>
        [JsonPropertyName("salesProductAspectKubun")] public string SalesProductAspectKubun { get; set; }

        /// <summary>商品サポートコード</summary>
        [JsonPropertyName("productSupportCode")] public string ProductSupportCode { get; set; }

        /// <summary>販売商品通番</summary>
        [JsonPropertyName("salesProductSeqNumber")] public string SalesProductSeqNumber { get; set; }

        /// <summary>出荷予定年月</summary>
        [JsonPropertyName("shippingScheduleYm")] public string ShippingScheduleYm { get; set; }

        /// <summary>予定区分</summary>
        [JsonPropertyName("scheduleKubun")] public string ScheduleKubun { get; set; }

        /// <summary>出荷指示可能年月日</summary>
        [JsonPropertyName("shippingInstructionEnableYmd")] public string ShippingInstructionEnableYmd { get; set; }

        /// <summary>ご送付完了年月日</summary>
        [JsonPropertyName("shipmentFinishedYmd")] public string ShipmentFinishedYmd { get; set; }

        /// <summary>教材必着年月日</summary>
        [JsonPropertyName("productMustArrivalYmd")] public string ProductMustArrivalYmd { get; set; }

        /// <summary>初回物停フラグ</summary>
        [JsonPropertyName("firstTimeMaterialStopFlag")] public string FirstTimeMaterialStopFlag { get; set; }

        /// <summary>宛先停止フラグ</summary>
        [JsonPropertyName("addresseeStopFlag")] public string AddresseeStopFlag { get; set; }

        /// <summary>休止フラグ</summary>
        [JsonPropertyName("recessFlag")] public string RecessFlag { get; set; }

        /// <summary>無効フラグ</summary>
        [JsonPropertyName("invalidFlag")] public string InvalidFlag { get; set; }
    }

    /// <summary>ホーム情報 格納データ</summary>
    public class HomeInfo
    {
        /// <summary>ホーム情報の最終閲覧日時kvsKy1</summary>
        [JsonPropertyName("infoLastReadingDayTimeKvsKey1")] public string Key1 { get; set; }

        /// <summary>ホーム情報の最終閲覧日時kvsKy2</summary>
        [JsonPropertyName("infoLastReadingDayTimeKvsKey2")] public string Key2 { get; set; }

        /// <summary>ホーム情報の最終閲覧日時kvsKy3</summary>
        [JsonPropertyName("infoLastReadingDayTimeKvsKey3")] public string Key3 { get; set; }

        /// <summary>ホーム情報</summary>
        [JsonPropertyName("homeInfo")] public string Info { get; set; }
    }

}
