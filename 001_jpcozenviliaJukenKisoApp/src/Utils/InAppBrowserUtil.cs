/*
 * Closes the in-app browser through the first IInAppBrowserService from the main page's services,
 * doing nothing when no main page, handler or context exists.
 */
using jp.co.zenvilia.JukenKisoApp.Services;

namespace jp.co.zenvilia.JukenKisoApp.Utils;

public static class InAppBrowserUtil
{
    public static async Task CloseInAppBrowser()
    {
        IInAppBrowserService? inAppBrowserService = Application.Current?.MainPage?.Handler?.MauiContext?.Services.GetServices<IInAppBrowserService>().First();
        if (inAppBrowserService != null)
        {
            await inAppBrowserService.CloseInAppBrowser();
        }
    }
}
