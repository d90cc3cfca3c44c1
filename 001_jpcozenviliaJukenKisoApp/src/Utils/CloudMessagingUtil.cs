/*
 * Fetches the Firebase Cloud Messaging token and reports any failure to App Center.
 */
using Plugin.Firebase.CloudMessaging;
using System;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Utils
{
	/// <summary>
	/// CloudMessagingユーティリティ
	/// </summary>
	public class CloudMessagingUtil
	{
		/// <summary>
		/// FireBaseTokenを取得する
		/// </summary>
		/// <returns>FireBaseToken</returns>
		public static async Task<string> GetFireBaseTokenAsync()
		{
			try
			{
				// CheckIfValidAsync runs before GetTokenAsync. If either throws, the error is
				// tracked and null is returned, so callers must handle a null token.
				await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
				return await CrossFirebaseCloudMessaging.Current.GetTokenAsync();
			}
			catch (Exception e)
			{
				AppCenterUtil.TrackError(e);
				return null;
			}
		}
	}
}
