/*
 * Decides whether an exception was caused by cancelling one specific CancellationToken, searching
 * recursively through the inner exceptions of AggregateException and AppException. Cancellation
 * from a different token, or any other exception, gives false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using jp.co.zenvilia.KzemiApiClient.Exceptions;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    public static class ExceptionUtil
    {
        /// <summary>
        /// Taskのキャンセル処理で発生した例外を再帰的に走査し、発生したCancelTokenと
        /// 指定したCancelTokenとが同じインスタンスかどうかを確認し、キャンセル処理による
        /// 例外だったかどうかを判断する。
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="token"></param>
        /// <returns>
        /// 例外オブジェクトのキャンセル時のCancelTokenが指定したCancelTokenのインスタンスと
        /// 同じだった場合にtrueを返し、異なる場合はfalseを返す。
        /// AppExceptionをスローした場合、InnerExceptionに指定した例外を再帰的に走査する。
        /// </returns>
        public static bool DetectTaskCanceledException(Exception exception, CancellationToken token)
        {
            // TaskExceptionの場合は、InnerExceptionを再帰的に確認する
            if (exception is AggregateException OnTryCatchEx)
            {
                // Any matching inner exception returns true at once. If none match, the remaining
                // checks run on the aggregate itself and fail, so the result is false.
                if (OnTryCatchEx.InnerExceptions?.Count > 0)
                {
                    foreach (var e in OnTryCatchEx.InnerExceptions)
                    {
                        if (DetectTaskCanceledException(e, token))
                        {
                            return true;
                        }
                    }
                }
            }

            // TaskCanceledExceptionの場合は、発生箇所のCancelTokenのインスタンスを確認して判断する
            if (exception is TaskCanceledException taskCanceledException
                && token != CancellationToken.None
                && taskCanceledException.CancellationToken == token)
            {
                // With CancellationToken.None the method always returns false, even for exceptions
                // that carry None.
                return true;
            }

            // OperationCanceledExceptionの場合は、発生箇所のCancelTokenのインスタンスを確認して判断する
            if (exception is OperationCanceledException operationCanceledException
                && token != CancellationToken.None
                && operationCanceledException.CancellationToken == token)
            {
                // TaskCanceledException derives from OperationCanceledException, so this check
                // also covers it.
                return true;
            }

            // AppExceptionだった場合はInnerExceptionの確認
            if (exception is AppException appException)
            {
                // An AppException without an inner exception passes null, which matches no check
                // and yields false.
                return DetectTaskCanceledException(appException.InnerException, token);
            }

            return false;
        }
    }
}
