using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Utils;
using Plugin.Firebase.Analytics;
using System.Collections.Generic;

namespace jp.co.zenvilia.JukenKisoApp.Utils
{
	/// <summary>
	/// GoogleANalyticsユーティリティ
	/// </summary>
	public static class GoogleAnalyticsUtil
	{
		private static KzemiDebugger Debugger = KzemiDebugger.Get(typeof(GoogleAnalyticsUtil));

		/// <summary>
		/// イベント名：画面表示
		/// </summary>
		public const string EVENT_DISPLAY_PAGE = EventNames.DisplayPage;

		/// <summary>
		/// 遷移元：単元選択
		/// </summary>
		public const string REFERER_UNIT_SELECT = "unit_select";

		/// <summary>
		/// イベント名
		/// </summary>
		public static class EventNames
		{
			/// <summary>
			/// 画面表示
			/// </summary>
			public const string DisplayPage = "display_page";

			/// <summary>
			/// 前の問題へ
			/// </summary>
			public const string GoPrev = "go_prev";

			/// <summary>
			/// 次の問題へ
			/// </summary>
			public const string GoNext = "go_next";

			/// <summary>
			/// 指定の問題へ移動
			/// </summary>
			public const string JumpQuestion = "jump_question";

			/// <summary>
			/// 解答
			/// </summary>
			public const string AnswerQuestion = "answer_question";

			/// <summary>
			/// StudyCast連携解除
			/// </summary>
			public const string Disconnect = "disconnect";
		}

		/// <summary>
		///  ユーザID
		/// </summary>
		public static string UserId { get; private set; }

		/// <summary>
		/// ユーザ情報プロパティ設定
		/// </summary>
		/// <param name="userId">ユーザID</param>
		/// <param name="line">LINE種別</param>
		public static void SetUserProperty(string userId, string line)
		{
			if (!string.IsNullOrEmpty(userId))
			{
				// The ID is sent only as a SHA-256 hash of itself with the "kzemi_" prefix, so the
				// raw user ID is never handed to analytics.
				UserId = EncryptionUtil.ByteHashToString(EncryptionUtil.GetSHA256Hash("kzemi_" + userId), false);
				CrossFirebaseAnalytics.Current.SetUserId(UserId);
				CrossFirebaseAnalytics.Current.IsAnalyticsCollectionEnabled = true;
			}
			else
			{
				// Collection is turned off before the ID is cleared, so nothing gathered in
				// between is tied to the old ID.
				CrossFirebaseAnalytics.Current.IsAnalyticsCollectionEnabled = false;
				UserId = null;
				CrossFirebaseAnalytics.Current.SetUserId(null);
			}
			// The line property is set in both branches, even when the user is logged out.
			CrossFirebaseAnalytics.Current.SetUserProperty("line", line);
		}

		/// <summary>
		/// ユーザプロパティ設定
		/// </summary>
		/// <param name="bunriCd">志望大学分理CD</param>
		/// <param name="univCourseCd">志望大学CD</param>
		/// <param name="univCd">志望大学CD</param>
		/// <param name="univShortName">志望大学略称</param>
		/// <param name="gakubuCd">志望大学学部CD</param>
		/// <param name="gakubuShortName">志望大学学部略称</param>
		public static void SetUserInfoProperty(string bunriCd, string univCourseCd, string univCd = null,
			string univShortName = null, string gakubuCd = null, string gakubuShortName = null)
		{
			CrossFirebaseAnalytics.Current.SetUserProperty("bunri_cd", bunriCd);
			CrossFirebaseAnalytics.Current.SetUserProperty("univ_course_cd", univCourseCd);
			// Parameters left null are still passed on, so they overwrite any earlier value for
			// that property.
			CrossFirebaseAnalytics.Current.SetUserProperty("univ_cd", univCd);
			CrossFirebaseAnalytics.Current.SetUserProperty("univ_short_name", univShortName);
			CrossFirebaseAnalytics.Current.SetUserProperty("gakubu_cd", gakubuCd);
			CrossFirebaseAnalytics.Current.SetUserProperty("gakubu_short_name", gakubuShortName);
		}

		/// <summary>
		/// スタキャン連携済みか設定
		/// </summary>
		/// <param name="studyCastConnect">スタキャン連携フラグ</param>
		public static void SetStudyCastConnectProperty(bool studyCastConnect)
		{
			// The flag is sent as the string "1" or "0", because user properties accept only
			// strings.
			CrossFirebaseAnalytics.Current.SetUserProperty("study_cast_connect", studyCastConnect ? "1" : "0");
		}

		/// <summary>
		/// イベント送信
		/// </summary>
		/// <param name="eventName">イベント名</param>
		/// <param name="parameters">パラメータ</param>
		public static void TrackEvent(string eventName, IDictionary<string, object> parameters)
		{
			CrossFirebaseAnalytics.Current.LogEvent(eventName, parameters);
		}

		/// <summary>
		/// 画面イベント送信
		/// </summary>
		/// <param name="screenName">画面名</param>
		/// <param name="screenClass">画面クラス名</param>
		public static void TrackScreenViewEvent(string screenName,string screenClass)
		{
			CrossFirebaseAnalytics.Current.LogEvent("screen_view", new Dictionary<string,object>
			{
				{ "firebase_screen",screenName },
				{ "firebase_screen_class",screenClass }
			});
		}

		/// <summary>
		/// 検索イベント送信
		/// </summary>
		/// <param name="searchTerm">検索語句</param>
		public static void TrackSearchEvent(string searchTerm)
		{
			// A null term is sent as an empty string so the parameter is always present.
			CrossFirebaseAnalytics.Current.LogEvent("search", new Dictionary<string, object>
			{
				{ "search_term",searchTerm ?? string.Empty }
			});
		}

		/// <summary>
		/// イベントパラメータ作成
		/// </summary>
		/// <param name="screenName">画面名</param>
		/// <param name="value">パラメータ値</param>
		public static Dictionary<string, object> CreateParams(string screenName, int value = 1)
		{
			return new Dictionary<string, object>
			{
				{ "screen_name",screenName },
				{ "value",value},
				{ "date",DateTimeUtil.NowToString("yyyy-MM-dd HH:mm:ss") },
			};
		}

		/// <summary>
		/// イベントパラメータに自動ログインフラグを追加（値が無い場合のみ）
		/// ※Google Analyticsの自動収集で取得できるパラメータは値を付与しても無視されます。
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="autoLogin">自動ログインフラグ</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendAutoLoginParams(this Dictionary<string, object> @params, bool autoLogin)
		{
			// This flag is stored as the string "1" or "0", whereas nigate and the other count
			// flags are stored as integers; mixing the two types would break reporting on these
			// keys.
			return AppendParams(@params, "auto_login", autoLogin ? "1" : "0");
		}

		/// <summary>
		/// イベントパラメータに初回トライフラグを追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="firstTrial">初回トライフラグ</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendFirstTrialParams(this Dictionary<string, object> @params, bool firstTrial)
		{
			return AppendParams(@params, "first_trial", firstTrial ? "1" : "0");
		}

		/// <summary>
		/// イベントパラメータにリファラを追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="referer">リファラ</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendRefererParams(this Dictionary<string, object> @params, string referer)
		{
			return AppendParams(@params, "referer", referer);
		}

		/// <summary>
		/// イベントパラメータに遷移先を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="target">遷移先</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendTargetParams(this Dictionary<string, object> @params, string target)
		{
			return AppendParams(@params, "target", target);
		}

		/// <summary>
		/// イベントパラメータに単元情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="courseCd">講座CD</param>
		/// <param name="questionCount">問題数</param>
		/// <param name="clearCount">クリア数</param>
		/// <param name="nigateCount">苦手数</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendUnitInfoParams(this Dictionary<string, object> @params, string subjectCd, string courseCd, int questionCount, int clearCount, int nigateCount)
		{
			// Each AppendParams call adds its key only if it is missing, so keys already in the
			// dictionary keep their values and the chain goes on.
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "course_cd", courseCd), "question_count", questionCount), "clear_count", clearCount), "nigate_count", nigateCount);
		}

		/// <summary>
		/// イベントパラメータに小単元情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="courseCd">講座CD</param>
		/// <param name="unitCd">単元CD</param>
		/// <param name="unitName">単元名</param>
		/// <param name="subunitCd">小単元CD</param>
		/// <param name="subunitName">小単元名</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendSubunitInfoParams(this Dictionary<string, object> @params, string subjectCd, string courseCd, string unitCd = null, string unitName = null, string subunitCd = null, string subunitName = null)
		{
			// Optional values left null are skipped by the string overload, so their keys are
			// simply absent.
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "course_cd", courseCd), "unit_cd", unitCd), "unit_name", unitName), "subunit_cd", subunitCd), "subunit_name", subunitName);
		}

		/// <summary>
		/// イベントパラメータに苦手標識フラグを追加（値が無い場合のみ）
		/// ※苦手の度合いとはUIの見え方が違うので、混乱を避ける為名称を分けている
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="nigate">苦手標識フラグ（1:苦手フラグあり、0:なし）</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendNigateParams(this Dictionary<string, object> @params, bool nigate)
		{
			return AppendParams(@params, "nigate", nigate ? 1 : 0);
		}

		/// <summary>
		/// イベントパラメータに問題結果情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="questionCd">問題CD</param>
		/// <param name="userAnswer">ユーザー回答</param>
		/// <param name="clear">正解フラグ</param>
		/// <param name="anxiety">手応えなしフラグ</param>
		/// <param name="timeUp">時間切れフラグ</param>
		/// <param name="answerTime">解答時間</param>
		/// <param name="trialTime">試行時間</param>
		/// <param name="questionPattern">問題パターン</param>
		/// <param name="shuffle">シャッフル有無</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendQuestionResultParams(this Dictionary<string, object> @params, string questionCd, string userAnswer, bool clear, bool anxiety, bool timeUp, int answerTime, int trialTime, string questionPattern, int shuffle)
		{
			// Shuffle goes in as a string, which matches the string shuffle taken by
			// AppendExamQuestionResultParams, while the other counts go in as integers.
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "question_cd", questionCd), "user_answer", userAnswer), "clear", clear ? 1 : 0), "anxiety", anxiety ? 1 : 0), "time_up", timeUp ? 1 : 0), "answer_time", answerTime), "trial_time", trialTime), "question_pattern", questionPattern), "shuffle", shuffle.ToString());
		}

		/// <summary>
		/// イベントパラメータに小単元結果情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="nigate">苦手標識フラグ（1:苦手フラグあり、0:なし）</param>
		/// <param name="answerTime">解答時間</param>
		/// <param name="trialTime">試行時間</param>
		/// <param name="questionCount">問題数</param>
		/// <param name="correctCount">正解数</param>
		/// <param name="clearCount">クリア数</param>
		/// <param name="anxietyCount">手応えなし数</param>
		/// <param name="timeUpCount">時間切れ数</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendSubunitResultParams(this Dictionary<string, object> @params, bool nigate, int answerTime, int trialTime, int questionCount, int correctCount, int clearCount, int anxietyCount, int timeUpCount)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "nigate", nigate ? 1 : 0), "answer_time", answerTime), "trial_time", trialTime), "question_count", questionCount), "correct_count", correctCount), "clear_count", clearCount), "anxiety_count", anxietyCount), "time_up_count", timeUpCount);
		}

		/// <summary>
		/// イベントパラメータにURLスキーム情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="courseCd">講座CD</param>
		/// <param name="unitCd">単元CD</param>
		/// <param name="subunitCd">小単元CD</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendUrlSchemeParams(this Dictionary<string, object> @params, string subjectCd = null, string courseCd = null, string unitCd = null, string subunitCd = null)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "course_cd", courseCd), "unit_cd", unitCd), "subunit_cd", subunitCd);
		}

		/// <summary>
		/// イベントパラメータに本日／週間／累計の解答数を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="today">本日の解答数</param>
		/// <param name="recent7Days">週間の解答数</param>
		/// <param name="total">累計の解答数</param>
		/// <param name="todayAchievement">本日の最高記録</param>
		/// <param name="recent7DaysAchievement">週間の最高記録</param>
		/// <param name="totalAchievement">累計の最高記録</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendDoneCountParams(this Dictionary<string, object> @params, int today, int recent7Days, int total, bool todayAchievement, bool recent7DaysAchievement, bool totalAchievement)
		{
			// The today, recent_7days and total keys are the same in the done-count, clear-count
			// and working-time methods, so only the first of these applied to one dictionary sets
			// them.
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "today", today), "recent_7days", recent7Days), "total", total), "today_achievement", todayAchievement ? 1 : 0), "recent_7days_achievement", recent7DaysAchievement ? 1 : 0), "total_achievement", totalAchievement ? 1 : 0);
		}

		/// <summary>
		/// イベントパラメータに本日／週間／累計のクリア数を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="today">本日のクリア数</param>
		/// <param name="recent7Days">週間のクリア数</param>
		/// <param name="total">累計のクリア数</param>
		/// <param name="todayAchievement">本日の最高記録</param>
		/// <param name="recent7DaysAchievement">週間の最高記録</param>
		/// <param name="totalAchievement">累計の最高記録</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendClearCountParams(this Dictionary<string, object> @params, int today, int recent7Days, int total, bool todayAchievement, bool recent7DaysAchievement, bool totalAchievement)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "today", today), "recent_7days", recent7Days), "total", total), "today_achievement", todayAchievement ? 1 : 0), "recent_7days_achievement", recent7DaysAchievement ? 1 : 0), "total_achievement", totalAchievement ? 1 : 0);
		}

		/// <summary>
		/// イベントパラメータに本日／週間／累計／の勉強時間を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="today">本日の勉強時間</param>
		/// <param name="recent7Days">週間の勉強時間</param>
		/// <param name="total">累計の勉強時間</param>
		/// <param name="todayAchievement">本日の最高記録</param>
		/// <param name="recent7DaysAchievement">週間の最高記録</param>
		/// <param name="totalAchievement">累計の最高記録</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendWorkingTimeParams(this Dictionary<string, object> @params, int today, int recent7Days, int total, bool todayAchievement, bool recent7DaysAchievement, bool totalAchievement)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "today", today), "recent_7days", recent7Days), "total", total), "today_achievement", todayAchievement ? 1 : 0), "recent_7days_achievement", recent7DaysAchievement ? 1 : 0), "total_achievement", totalAchievement ? 1 : 0);
		}

		/// <summary>
		/// イベントパラメータに連続勉強日数／累計勉強日数を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="total">累計学習日数</param>
		/// <param name="continuous">連続学習日数</param>
		/// <param name="totalAchievement">累計学習日数最高記録</param>
		/// <param name="continuousAchievement">連続学習日数最高記録</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendLearningDaysParams(this Dictionary<string, object> @params, int total, int continuous, bool totalAchievement, bool continuousAchievement)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(@params, "total", total), "continuous", continuous), "total_achievement", totalAchievement ? 1 : 0), "continuous_achievement", continuousAchievement ? 1 : 0);
		}

		/// <summary>
		/// イベントパラメータに模試情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="examCd">模試CD</param>
		/// <param name="examName">模試名</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendExamParams(this Dictionary<string, object> @params, string subjectCd, string examCd, string examName)
		{
			return AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "exam_cd", examCd), "exam_name", examName);
		}

		/// <summary>
		/// イベントパラメータに模試問題情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="examCd">模試CD</param>
		/// <param name="examName">模試名</param>
		/// <param name="questionCd">問題CD</param>
		/// <param name="questionTitle">問題タイトル</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendExamQuestionParams(this Dictionary<string, object> @params, string subjectCd, string examCd, string examName, string questionCd, string questionTitle)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "exam_cd", examCd), "exam_name", examName), "question_cd", questionCd), "question_title", questionTitle);
		}

		/// <summary>
		/// イベントパラメータに問題結果情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="examCd">模試CD</param>
		/// <param name="examName">模試名</param>
		/// <param name="questionCd">問題CD</param>
		/// <param name="questionTitle">問題タイトル</param>
		/// <param name="userAnswer">ユーザー回答</param>
		/// <param name="questionPattern">問題パターン</param>
		/// <param name="shuffle">シャッフル有無</param>
		/// <param name="clear">正解フラグ</param>
		/// <param name="seniorCorrectRate">高校生正答率</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendExamQuestionResultParams(this Dictionary<string, object> @params, string subjectCd, string examCd, string examName,string questionCd, string questionTitle, string userAnswer, string questionPattern, string shuffle, bool clear, double seniorCorrectRate)
		{
			// The rate is added through the double overload and kept as a floating point number,
			// not rounded.
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "exam_cd", examCd), "exam_name", examName), "question_cd", questionCd), "question_title", questionTitle), "user_answer", userAnswer), "question_pattern", questionPattern), "shuffle", shuffle), "clear", clear ? 1 : 0), "senior_correct_rate", seniorCorrectRate);
		}

		/// <summary>
		/// イベントパラメータに模試評価情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="subjectCd">科目CD</param>
		/// <param name="examCd">模試CD</param>
		/// <param name="examName">模試名</param>
		/// <param name="trialTime">試行時間</param>
		/// <param name="questionCount">問題数</param>
		/// <param name="correctCount">正解数</param>
		/// <param name="clearCount">クリア数</param>
		/// <param name="totalEvaluation">総合評価</param>
		/// <param name="correctRateEvaluation">正答率評価</param>
		/// <param name="timeEvaluation">解答時間評価</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendExamEvaluationParams(this Dictionary<string, object> @params, string subjectCd, string examCd, string examName, int trialTime, int questionCount, int correctCount, int clearCount, string totalEvaluation, int correctRateEvaluation, int timeEvaluation)
		{
			return AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(AppendParams(@params, "subject_cd", subjectCd), "exam_cd", examCd), "exam_name", examName), "trial_time", trialTime), "question_count", questionCount), "correct_count", correctCount), "clear_count", clearCount), "total_evaluation", totalEvaluation), "correct_rate_evaluation", correctRateEvaluation), "time_evaluation", timeEvaluation);
		}

		/// <summary>
		/// イベントパラメータに情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="key">キー</param>
		/// <param name="value">値</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendParams(this Dictionary<string, object> @params, string key, string value)
		{
			// A null string is left out completely rather than stored; an existing key is never
			// replaced, so the first value written wins.
			if (value != null && !@params.ContainsKey(key))
			{
				@params.Add(key, value);
			}
			return @params;
		}

		/// <summary>
		/// イベントパラメータに情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="key">キー</param>
		/// <param name="value">値</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendParams(this Dictionary<string, object> @params, string key, int value)
		{
			// Value types cannot be null, so only the existing-key check applies: appending
			// "value" with 5 to a dictionary that already holds 3 under that key keeps 3.
			if (!@params.ContainsKey(key))
			{
				@params.Add(key, value);
			}
			return @params;
		}

		/// <summary>
		/// イベントパラメータに情報を追加（値が無い場合のみ）
		/// </summary>
		/// <param name="params">パラメータ辞書</param>
		/// <param name="key">キー</param>
		/// <param name="value">値</param>
		/// <returns>パラメータ辞書</returns>
		public static Dictionary<string, object> AppendParams(this Dictionary<string, object> @params, string key, double value)
		{
			// As with the int overload, the first value written for a key is kept and later ones
			// are skipped.
			if (!@params.ContainsKey(key))
			{
				@params.Add(key, value);
			}
			return @params;
		}
	}
}
