using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls;
using System.Collections.Generic;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
	/// <summary>
	/// 科目演習問題項目
	/// </summary>
	public class LessonQuestionItem : BindableObject
	{
		/// <summary>
		/// インデックス
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// タイトル
		/// </summary>
		public string Title
		{
			get => (string)GetValue(TitleProperty);
			set => SetValue(TitleProperty, value);
		}

		/// <summary>
		/// 問題番号
		/// </summary>
		public string QuestionNo
		{
			get => (string)GetValue(QuestionNoProperty);
			set => SetValue(QuestionNoProperty, value);
		}

		/// <summary>
		/// 問題CD
		/// </summary>
		public string QuestionCd { get; set; }

		/// <summary>
		/// 問題タイトル
		/// </summary>
		public string QuestionTitle { get; set; }

		/// <summary>
		/// 問題全体での正答率
		/// </summary>
		public double CorrectRate { get; set; }

		/// <summary>
		/// URL
		/// </summary>
		public string Url
		{
			get => (string)GetValue(UrlProperty);
			set => SetValue(UrlProperty, value);
		}

		/// <summary>
		/// 問題全体での正答率
		/// </summary>
		public string DisplayCorrectRate
		{
			get => (string)GetValue(DisplayCorrectRateProperty);
			set => SetValue(DisplayCorrectRateProperty, value);
		}

		/// <summary>
		/// 不安か
		/// </summary>
		public bool IsAnxiety
		{
			get => (bool)GetValue(IsAnxietyProperty);
			set => SetValue(IsAnxietyProperty, value);
		}

		/// <summary>
		/// 時間切れか
		/// </summary>
		public bool IsTimeUp
		{
			get => (bool)GetValue(IsTimeUpProperty);
			set => SetValue(IsTimeUpProperty, value);
		}

		/// <summary>
		/// 正解であるか
		/// </summary>
		public bool IsCorrect
		{
			get => (bool)GetValue(IsCorrectProperty);
			set => SetValue(IsCorrectProperty, value);
		}

		/// <summary>
		/// 解答済か
		/// </summary>
		public bool IsAnswered
		{
			get => (bool)GetValue(IsAnsweredProperty);
			set => SetValue(IsAnsweredProperty, value);
		}

		/// <summary>
		/// 回答済か
		/// </summary>
		public bool IsAlreadyAnswered
		{
			get => (bool)GetValue(IsAlreadyAnsweredProperty);
			set => SetValue(IsAlreadyAnsweredProperty, value);
		}

		/// <summary>
		/// クリア済か
		/// </summary>
		public bool HasClearExp
		{
			get => (bool)GetValue(HasClearExpProperty);
			set => SetValue(HasClearExpProperty, value);
		}

		/// <summary>
		/// 演習時のユーザー回答
		/// </summary>
		public string UserAnswerValue
		{
			get
			{
				if (this.UserAnswer?.Count > 0)
				{
					// Null and empty answer lists both give an empty string; otherwise the answers
					// are joined with commas, so 1 and 3 give "1,3".
					return string.Join(",", this.UserAnswer);
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// 問題パターン
		/// </summary>
		public string QuestionPattern { get; set; }

		/// <summary>
		/// シャッフル
		/// </summary>
		public int Shuffle { get; set; }

		/// <summary>
		/// クイックフォーカス制限時間
		/// </summary>
		public int TimeLimit { get; set; }

		/// <summary>
		/// クイックフォーカス解答時間
		/// </summary>
		public int AnswerTime { get; set; }

		/// <summary>
		/// クイックフォーカス解答試行時間
		/// </summary>
		public int TrialTime { get; set; }

		/// <summary>
		/// クイックフォーカスのユーザー回答
		/// </summary>
		public List<string> UserAnswer { get; set; }

		/// <summary>
		/// 正解
		/// </summary>
		public List<string> CorrectAnswer { get; set; }

		/// <summary>
		/// クリアしているか（クリアしていない場合は解説あり）
		/// </summary>
		public bool IsClear
		{
			// An item counts as clear only if it was correct, not timed out and not marked
			// anxious; any one of these flags withholds clear status and brings in the
			// explanation.
			get => this.IsCorrect && !this.IsTimeUp && !this.IsAnxiety;
		}

		/// <summary>
		/// 問題ページURL
		/// </summary>
		public string LessonUrl
		{
			// The problem page is the bare Url, with no mode or answer parameters, unlike
			// ExamQuestionItem.
			get => this.Url;
		}

		/// <summary>
		/// 解説ページURL
		/// </summary>
		public string ReviewUrl
		{
			// Url must carry no query string of its own, or the "?mode=review" suffix would give a
			// second question mark.
			get => this.Url + "?mode=review";
		}

		/// <summary>
		/// タイトルプロパティ
		/// </summary>
		public static readonly BindableProperty TitleProperty = ExBindableProperty.Create<LessonQuestionItem, string>(nameof(Title), string.Empty, BindingMode.OneWay);

		/// <summary>
		/// 問題番号プロパティ
		/// </summary>
		public static readonly BindableProperty QuestionNoProperty = ExBindableProperty.Create<LessonQuestionItem, string>(nameof(QuestionNo), string.Empty, BindingMode.OneWay);

		/// <summary>
		/// URLプロパティ
		/// </summary>
		public static readonly BindableProperty UrlProperty = ExBindableProperty.Create<LessonQuestionItem, string>(nameof(Url), string.Empty, BindingMode.OneWay);

		/// <summary>
		/// 問題全体での正答率プロパティ
		/// </summary>
		public static readonly BindableProperty DisplayCorrectRateProperty = ExBindableProperty.Create<LessonQuestionItem, string>(nameof(DisplayCorrectRate), "0.0", BindingMode.OneWay);

		/// <summary>
		/// 不安かプロパティ
		/// </summary>
		public static readonly BindableProperty IsAnxietyProperty = ExBindableProperty.Create<LessonQuestionItem, bool>(nameof(IsAnxiety), false, BindingMode.OneWay);

		/// <summary>
		/// 時間切れかプロパティ
		/// </summary>
		public static readonly BindableProperty IsTimeUpProperty = ExBindableProperty.Create<LessonQuestionItem, bool>(nameof(IsTimeUp), false, BindingMode.OneWay);

		/// <summary>
		/// 正解であるかプロパティ
		/// </summary>
		public static readonly BindableProperty IsCorrectProperty = ExBindableProperty.Create<LessonQuestionItem, bool>(nameof(IsCorrect), false, BindingMode.OneWay);

		/// <summary>
		/// 解答済かプロパティ
		/// </summary>
		public static readonly BindableProperty IsAnsweredProperty = ExBindableProperty.Create<LessonQuestionItem, bool>(nameof(IsAnswered), false, BindingMode.OneWay);

		/// <summary>
		/// 回答済かプロパティ
		/// </summary>
		public static readonly BindableProperty IsAlreadyAnsweredProperty = ExBindableProperty.Create<LessonQuestionItem, bool>(nameof(IsAlreadyAnswered), false, BindingMode.OneWay);

		/// <summary>
		/// クリア済かプロパティ
		/// </summary>
		public static readonly BindableProperty HasClearExpProperty = ExBindableProperty.Create<LessonQuestionItem, bool>(nameof(HasClearExp), false, BindingMode.OneWay);
	}
}
