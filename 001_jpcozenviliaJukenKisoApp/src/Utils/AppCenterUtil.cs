/*
 * Sends errors to App Center Crashes. When an AppException has an inner exception, that inner
 * exception is what gets recorded. The exception's DebugInfo is attached as properties when
 * present. Any other Exception goes through the general overload, which routes AppException
 * instances to the specific one.
 */
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using Exception = System.Exception;

namespace jp.co.zenvilia.JukenKisoApp.Utils
{
	/// <summary>
	/// AppCenter関連ユーティリティクラス
	/// </summary>
	public static class AppCenterUtil
	{
		/// <summary>
		/// アプリ例外エラートラック
		/// </summary>
		/// <param name="exception">アプリ例外</param>
		public static void TrackError(AppException exception)
		{
			// デバッグ情報が存在する場合は送信
			if (exception.InnerException != null)
			{
				// DebugInfo must be convertible to IDictionary<string, string> for the casts below
				// to succeed.
				if (exception.DebugInfo != null)
				{
					Crashes.TrackError(exception.InnerException, (IDictionary<string, string>)exception.DebugInfo);
				}
				else
				{
					Crashes.TrackError(exception.InnerException);
				}
			}
			else
			{
				if (exception.DebugInfo != null)
				{
					Crashes.TrackError(exception, (IDictionary<string, string>)exception.DebugInfo);
				}
				else
				{
					Crashes.TrackError(exception);
				}
			}
		}

		/// <summary>
		/// エラートラック
		/// </summary>
		/// <param name="exception">例外</param>
		public static void TrackError(Exception exception)
		{
			// The pattern match lets an AppException passed as a plain Exception still get its
			// inner-exception and debug-info handling.
			if (exception is AppException appException)
			{
				TrackError(appException);
			}
			else
			{
				Crashes.TrackError(exception);
			}
		}

		/// <summary>
		/// エラーをAppCenterに送信します。
		/// </summary>
		/// <param name="exception">例外</param>
		/// <param name="properties">プロパティ</param>
		public static void TrackError(Exception exception, Dictionary<string, string> properties)
		{
			// Passes properties straight through, without unwrapping an AppException or adding its
			// DebugInfo.
			Crashes.TrackError(exception, properties);
		}

	}
}
