/*
 * Base for model classes: each instance gets a debugger bound to itself when constructed and
 * records whether it has been disposed. A static check throws a dialog-type AppException when the
 * device has no internet access. Subclasses extend Dispose(bool) and can read IsDisposed to stop
 * work after disposal.
 */
using jp.co.zenvilia.KzemiApiClient.Definitions;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace jp.co.zenvilia.JukenKisoApp.Models.Base
{
    public class BaseModel : IDisposable
    {
        protected KzemiDebugger Debugger;
        
        protected bool IsDisposed { get; private set; }

        public BaseModel()
        {
            this.Debugger = KzemiDebugger.Get(this);
        }

        public static void CheckNetwork(bool retryOnly = true)
        {
            var access = Connectivity.NetworkAccess;
            // Both ConstrainedInternet and Internet count as online, and every other access state
            // leads to an exception.
            if (access != NetworkAccess.ConstrainedInternet && access != NetworkAccess.Internet)
            {
                // With retryOnly set, only a retry button is given; false adds a second close
                // button, and both carry the same trailing "retry" argument.
                if (retryOnly)
                {
                    throw new AppException(
                        "ネットワークエラー",
                        AppDialogMessage.MESSAGE_NETWORK_ERROR,
                        "リトライ",
                        AppExceptionType.ShowDialog,
                        null,
                        "retry");
                }

                throw new AppException(
                    "ネットワークエラー",
                    AppDialogMessage.MESSAGE_NETWORK_ERROR,
                    "リトライ",
                    "閉じる",
                    AppExceptionType.ShowDialog,
                    null,
                    "retry");
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
