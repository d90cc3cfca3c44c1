/*
 * Holds one mock-exam question for display in a list. Bindable properties carry the title, number,
 * URL, correctness and answered/showing states. Plain properties carry codes, answers and the
 * numeric correct rate. Derived getters build the question and explanation page URLs from Url plus
 * the user's answers joined by commas. Highlighting is decided by comparing CorrectRate with the
 * senior correct-rate criterion for the user's target university course, read from shared manager
 * singletons. The derived getters raise no change notification of their own when UserAnswer,
 * IsCorrect or CorrectRate change.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
	/// <summary>
	/// 模擬試験問題項目
	/// </summary>
	public class ExamQuestionItem : BindableObject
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
		/// URL
		/// </summary>
		public string Url
		{
			get => (string)GetValue(UrlProperty);
			set => SetValue(UrlProperty, value);
		}

		/// <summary>
		/// 模試全体での正答率
		/// </summary>
		public string DisplayCorrectRate
		{
			// This text is kept separately from the numeric CorrectRate used for highlighting. It
			// defaults to "0.0" and is not derived from CorrectRate here.
			get => (string)GetValue(DisplayCorrectRateProperty);
			set => SetValue(DisplayCorrectRateProperty, value);
		}

		/// <summary>
		/// 問題タイトル
		/// </summary>
		public string QuestionTitle { get; set; }

		/// <summary>
		/// 模試全体での正答率
		/// </summary>
		public double CorrectRate { get; set; }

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
		/// 表示中か
		/// </summary>
		public bool IsShowing
		{
			get => (bool)GetValue(IsShowingProperty);
			set => SetValue(IsShowingProperty, value);
		}

		/// <summary>
		/// 問題ページURL
		/// </summary>
		public string ExamUrl
		{
			get
			{
				if (this.UserAnswer?.Count > 0)
				{
					// For example, Url "q.html" with answers ["2","4"] gives
					// "q.html?mode=exam&userAnswer=2,4". A null or empty UserAnswer omits the
					// userAnswer parameter.
					return this.Url + "?mode=exam&userAnswer=" + string.Join(",", this.UserAnswer);
				}
				else
				{
					return this.Url + "?mode=exam";
				}
			}
		}

		/// <summary>
		/// 解説ページURL
		/// </summary>
		public string ExplanationUrl
		{
			get
			{
				if (this.UserAnswer?.Count > 0)
				{
					return this.Url + "?mode=explanation&userAnswer=" + string.Join(",", this.UserAnswer);
				}
				else
				{
					// With no answers the explanation page still receives userAnswer=0, unlike
					// ExamUrl, which omits the parameter.
					return this.Url + "?mode=explanation&userAnswer=0";
				}
			}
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
					// Uses the same comma-joined form as the URLs, but returns an empty string
					// rather than null when there are no answers.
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
		/// 演習時のユーザー回答
		/// </summary>
		public List<string> UserAnswer { get; set; }

		/// <summary>
		/// 正解
		/// </summary>
		public List<string> CorrectAnswer { get; set; }

		/// <summary>
		/// 問題解答データがあるか
		/// </summary>
		public bool IsAlreadyAnswered { get; set; }

		/// <summary>
		/// 正否アイコン
		/// </summary>
		public ImageSource ResultIcon
		{
			// The string converts implicitly to an ImageSource naming a bundled image. Only
			// IsCorrect is read, so an unanswered item also shows the incorrect icon.
			get => IsCorrect ? "icon_correct_24" : "icon_incorrect_24";
		}

		/// <summary>
		/// ハイライトするか
		/// </summary>
		public bool IsHighLight
		{
			get
			{
				// 正解の場合はハイライトしない
				if (this.IsCorrect)
				{
					return false;
				}

				// 志望大学で高校生の評価基準を取得
				string univCourseCd = Models.DataManagers.UserInfoManager.Instance.UnivCourseCd;
				// Reads the current user's UnivCourseCd and looks up its exam evaluation criteria
				// every time the getter runs.
				var evaluationCriteria = Models.DataManagers.EvaluationCriteriaManager.Instance.GetExamEvaluationCriteria(univCourseCd);

				// Highlights a missed question whose correct rate is at or above the criterion.
				// With a criterion of 60, a rate of 72.5 or exactly 60 highlights, and 50 does
				// not.
				if (evaluationCriteria.SeniorCorrectRate <= this.CorrectRate)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 背景
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				// Depends on IsHighLight, so reading the colour also triggers the evaluation
				// criteria lookup.
				if (this.IsHighLight)
				{
					return Color.FromArgb("#FFECEB");
				}
				else
				{
					return AppColor.White;
				}
			}
		}

		/// <summary>
		/// タイトルプロパティ
		/// </summary>
		public static readonly BindableProperty TitleProperty = ExBindableProperty.Create<ExamQuestionItem, string>(nameof(Title), string.Empty, BindingMode.OneWay);

		/// <summary>
		/// 問題番号プロパティ
		/// </summary>
		public static readonly BindableProperty QuestionNoProperty = ExBindableProperty.Create<ExamQuestionItem, string>(nameof(QuestionNo), string.Empty, BindingMode.OneWay);

		/// <summary>
		/// URLプロパティ
		/// </summary>
		public static readonly BindableProperty UrlProperty = ExBindableProperty.Create<ExamQuestionItem, string>(nameof(Url), string.Empty, BindingMode.OneWay);

		/// <summary>
		/// 模試全体での正答率プロパティ
		/// </summary>
		public static readonly BindableProperty DisplayCorrectRateProperty = ExBindableProperty.Create<ExamQuestionItem, string>(nameof(DisplayCorrectRate), "0.0", BindingMode.OneWay);

		/// <summary>
		/// 正解であるかプロパティ
		/// </summary>
		public static readonly BindableProperty IsCorrectProperty = ExBindableProperty.Create<ExamQuestionItem, bool>(nameof(IsCorrect), false, BindingMode.OneWay);

		/// <summary>
		/// 解答済かプロパティ
		/// </summary>
		public static readonly BindableProperty IsAnsweredProperty = ExBindableProperty.Create<ExamQuestionItem, bool>(nameof(IsAnswered), false, BindingMode.OneWay);

		/// <summary>
		/// 表示中かプロパティ
		/// </summary>
		public static readonly BindableProperty IsShowingProperty = ExBindableProperty.Create<ExamQuestionItem, bool>(nameof(IsShowing), false, BindingMode.OneWay);
	}
}
