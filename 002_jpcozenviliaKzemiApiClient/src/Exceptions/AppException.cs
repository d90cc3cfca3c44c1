/*
 * Builds exceptions that carry the dialog to show the user (title, body and buttons) together with
 * a type, an error code, a next-operation tag, a parameter, a debug dictionary and the caller
 * location filled in by the compiler. Most public constructors build a DialogInfo, either an alert
 * with one button or a confirm with accept and cancel, and chain to one of the two constructors
 * that take a DialogInfo; those set every field and add "errorCode" and "caller" entries to the
 * debug dictionary. AppExceptionDebugInfoFactory builds such dictionaries from a URL or an HTTP
 * response. AppExceptionHandler classifies caught exceptions as timeouts or full-disk IO errors.
 */
using jp.co.zenvilia.KzemiApiClient.Definitions;
using jp.co.zenvilia.KzemiApiClient.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Models.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Exceptions
{
    /// <summary>
    /// アプリケーションの独自例外クラス
    /// </summary>
    [Serializable]
    public class AppException : Exception, ISerializable
    {
        /// <summary>
        /// Fix対象のInnerException（AppException）から
        /// 本当のInnerException（Exception）を取得して返す
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        private static Exception StripException(Exception exception)
        {
            // Only an AppException that has an inner exception is unwrapped; an AppException with
            // a null InnerException is returned as it is.
            if (exception is AppException appException
                && appException.InnerException != null)
            {
                // Recurses through every nested AppException layer, so
                // AppException(AppException(HttpRequestException)) yields the
                // HttpRequestException. The new exception's InnerException therefore never points
                // at a wrapping AppException, and that layer's DialogInfo and ErrorCode are not
                // reachable from it.
                return StripException(appException.InnerException);
            }

            // A null argument also lands here, because the pattern test fails on null, so null is
            // passed through to the base constructor.
            return exception;
        }

        /// <summary>
        /// ダイアログ情報
        /// </summary>
        public DialogInfo DialogInfo { get; protected set; }

        /// <summary>
        /// 例外タイプ
        /// </summary>
        public AppExceptionType Type { get; protected set; }

        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode { get; protected set; }

        /// <summary>
        /// 次の処理を特定する文字列（エラーログ用 ※ユーザー行動の記録のため）
        /// </summary>
        public string NextOperation { get; protected set; } = "none";

        /// <summary>
        /// エラーとなったパラメータ
        /// </summary>
        public string Param { get; set; }

        /// <summary>
        /// デバッグ情報
        /// </summary>
        public IDictionary<string, string> DebugInfo { get; private set; }

        /// <summary>
        /// エラー発生場所
        /// </summary>
        public AppExceptionCallerInfo Caller { get; protected set; }

        #region Constructors

        /// <summary>
        /// Default dialog: literal title "エラー", the MESSAGE_ERROR body and a close button. The
        /// caller parameters are forwarded explicitly; without this, the [Caller…] attributes of
        /// the target constructor would record this constructor as the caller instead of the code
        /// that threw.
        /// </summary>
        public AppException(
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert("エラー", AppDialogMessage.MESSAGE_ERROR, AppDialogMessage.BUTTON_CLOSE), type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// 内包例外付きのコンストラクタ
        /// </summary>
        /// <param name="inneeException"></param>
        /// <param name="type"></param>
        /// <param name="errorCode"></param>
        /// <param name="recoveryOption"></param>
        /// <param name="param"></param>
        /// <param name="debugInfo"></param>
        /// <param name="callerFilePath"></param>
        /// <param name="callerLineNo"></param>
        /// <param name="callerMethod"></param>
        public AppException(
            Exception inneeException,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert("エラー", AppDialogMessage.MESSAGE_ERROR, AppDialogMessage.BUTTON_CLOSE), inneeException, type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// The message becomes the dialog body and Exception.Message; the title stays "エラー" and the
        /// single button is BUTTON_CLOSE.
        /// </summary>
        public AppException(
            string message,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert("エラー", message, AppDialogMessage.BUTTON_CLOSE), type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// 内包例外付きのコンストラクタ
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inneeException"></param>
        /// <param name="type"></param>
        /// <param name="errorCode"></param>
        /// <param name="recoveryOption"></param>
        /// <param name="param"></param>
        /// <param name="debugInfo"></param>
        /// <param name="callerFilePath"></param>
        /// <param name="callerLineNo"></param>
        /// <param name="callerMethod"></param>
        public AppException(
            string message,
            Exception inneeException,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert("エラー", message, AppDialogMessage.BUTTON_CLOSE), inneeException, type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// Caller-chosen title and body, still shown as an alert with the close button.
        /// </summary>
        public AppException(
            string title,
            string message,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert(title, message, AppDialogMessage.BUTTON_CLOSE), type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// 内包例外付きのコンストラクタ
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="inneeException"></param>
        /// <param name="type"></param>
        /// <param name="errorCode"></param>
        /// <param name="recoveryOption"></param>
        /// <param name="param"></param>
        /// <param name="debugInfo"></param>
        /// <param name="callerFilePath"></param>
        /// <param name="callerLineNo"></param>
        /// <param name="callerMethod"></param>
        public AppException(
            string title,
            string message,
            Exception inneeException,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert(title, message, AppDialogMessage.BUTTON_CLOSE), inneeException, type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// Alert whose single button label is chosen by the caller.
        /// </summary>
        public AppException(
            string title,
            string message,
            string button,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert(title, message, button), type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// 内包例外付きのコンストラクタ
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="button"></param>
        /// <param name="inneeException"></param>
        /// <param name="type"></param>
        /// <param name="errorCode"></param>
        /// <param name="recoveryOption"></param>
        /// <param name="param"></param>
        /// <param name="debugInfo"></param>
        /// <param name="callerFilePath"></param>
        /// <param name="callerLineNo"></param>
        /// <param name="callerMethod"></param>
        public AppException(
            string title,
            string message,
            string button,
            Exception inneeException,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Alert(title, message, button), inneeException, type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// Passing both accept and cancel labels switches the dialog from Alert to Confirm. This is
        /// the only way to get a two-button dialog without building a DialogInfo yourself.
        /// </summary>
        public AppException(
            string title,
            string message,
            string accept,
            string cancel,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Confirm(title, message, accept, cancel), type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// 内包例外付きのコンストラクタ
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="accept"></param>
        /// <param name="cancel"></param>
        /// <param name="inneeException"></param>
        /// <param name="type"></param>
        /// <param name="errorCode"></param>
        /// <param name="recoveryOption"></param>
        /// <param name="param"></param>
        /// <param name="debugInfo"></param>
        /// <param name="callerFilePath"></param>
        /// <param name="callerLineNo"></param>
        /// <param name="callerMethod"></param>
        public AppException(
            string title,
            string message,
            string accept,
            string cancel,
            Exception inneeException,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : this(DialogInfo.Confirm(title, message, accept, cancel), inneeException, type, errorCode, recoveryOption, param, debugInfo, callerFilePath, callerLineNo, callerMethod)
        {
        }

        /// <summary>
        /// All constructors without an inner exception end here. dialogInfo must not be null,
        /// because its Message is read for the base call before the body runs; Exception.Message is
        /// therefore always the dialog body.
        /// </summary>
        public AppException(
            DialogInfo dialogInfo,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : base(dialogInfo.Message)
        {
            DialogInfo = dialogInfo;
            Type = type;
            ErrorCode = errorCode;
            // The recoveryOption argument is stored as NextOperation; its default "none" matches
            // the property initializer.
            NextOperation = recoveryOption;
            Param = param;

            if (debugInfo == null)
            {
                // Only a missing dictionary is replaced. A dictionary passed in is modified in
                // place and kept as DebugInfo, so the caller's instance gains the entries added
                // below.
                debugInfo = new Dictionary<string, string>();
            }

            // The error code is added only when it is non-empty and the caller has not already
            // supplied an "errorCode" key, so a value passed in debugInfo wins. Example: errorCode
            // "123" with an empty dictionary gives {"errorCode":"123"}.
            if (!string.IsNullOrEmpty(errorCode) && !debugInfo.ContainsKey("errorCode"))
            {
                debugInfo.Add("errorCode", errorCode);
            }

            if (!debugInfo.ContainsKey("caller"))
            {
                // Stores the shortened form built by GetCallerStrExpression, such as "Load
                // (/DortaTro/Foo.cs:42)". An existing "caller" key is left untouched.
                debugInfo.Add("caller", GetCallerStrExpression(callerFilePath, callerLineNo, callerMethod));
            }

            DebugInfo = debugInfo;
            // Unlike the "caller" debug entry, Caller keeps the full, unshortened file path.
            Caller = new AppExceptionCallerInfo(callerFilePath, callerLineNo, callerMethod);
        }

        /// <summary>
        /// 内包例外付きのコンストラクタ
        /// </summary>
        /// <param name="dialogInfo"></param>
        /// <param name="inneeException"></param>
        /// <param name="type"></param>
        /// <param name="errorCode"></param>
        /// <param name="recoveryOption"></param>
        /// <param name="param"></param>
        /// <param name="debugInfo"></param>
        /// <param name="callerFilePath"></param>
        /// <param name="callerLineNo"></param>
        /// <param name="callerMethod"></param>
        public AppException(
            DialogInfo dialogInfo,
            Exception inneeException,
            AppExceptionType type = AppExceptionType.None,
            string errorCode = null,
            string recoveryOption = "none",
            string param = null,
            IDictionary<string, string> debugInfo = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNo = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMethod = null)
            : base(dialogInfo.Message, StripException(inneeException))
        {
            // Same steps as the constructor without an inner exception, so a change to one should
            // be made to the other. The only difference is that the base receives the inner
            // exception after StripException has removed wrapping AppException layers.
            DialogInfo = dialogInfo;
            Type = type;
            ErrorCode = errorCode;
            NextOperation = recoveryOption;
            Param = param;

            if (debugInfo == null)
            {
                debugInfo = new Dictionary<string, string>();
            }

            if (!string.IsNullOrEmpty(errorCode) && !debugInfo.ContainsKey("errorCode"))
            {
                debugInfo.Add("errorCode", errorCode);
            }

            // The "caller" entry is added only when missing, so a dictionary reused from an
            // earlier exception keeps that exception's caller.
            if (!debugInfo.ContainsKey("caller"))
            {
                debugInfo.Add("caller", GetCallerStrExpression(callerFilePath, callerLineNo, callerMethod));
            }

            DebugInfo = debugInfo;
            Caller = new AppExceptionCallerInfo(callerFilePath, callerLineNo, callerMethod);
        }

        #endregion

        /// <summary>
        /// Marker searched for in the caller's file path; the marker itself and everything before
        /// it are cut off.
        /// </summary>
        private const string SOLUTION_DIR_START = "/landeto-juken-kiso-app";

        /// <summary>
        /// Builds the short caller text stored under DebugInfo["caller"]. For
        /// "/home/u/src/landeto-juken-kiso-app/DortaTro/Foo.cs", line 42 and method "Load", the
        /// result is "Load (/DortaTro/Foo.cs:42)".
        /// </summary>
        private string GetCallerStrExpression(string callerFilePath = null, int callerLineNo = -1, string callerMethod = null)
        {
            if (string.IsNullOrEmpty(callerFilePath))
            {
                if (string.IsNullOrEmpty(callerMethod))
                {
                    return $"(l.{callerLineNo})";
                }
                else
                {
                    return $"{callerMethod} (l.{callerLineNo})";
                }
            }
            // Uses the first occurrence of the marker in the path.
            int index = callerFilePath.IndexOf(SOLUTION_DIR_START);
            // When the marker is absent, index is -1 and the full path is kept.
            if (index > -1)
            {
                callerFilePath = callerFilePath.Substring(index + SOLUTION_DIR_START.Length);
            }
            // An empty method name drops the leading name, giving "(/DortaTro/Foo.cs:42)".
            if (string.IsNullOrEmpty(callerMethod))
            {
                return $"({callerFilePath}:{callerLineNo})";
            }
            else
            {
                return $"{callerMethod} ({callerFilePath}:{callerLineNo})";
            }
        }

        #region ISerializable

        /// <summary>
        /// Restores what GetObjectData wrote; the base restores the message and inner exception.
        /// DialogInfo and DebugInfo are never written, so they are null after a round trip. Fields
        /// whose TryGet helper returns false keep their initial values, for example NextOperation
        /// stays "none".
        /// </summary>
        protected AppException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            if (info != null)
            {
                if (info.TryGetEnum<AppExceptionType>("Type", out AppExceptionType type))
                {
                    this.Type = type;
                }

                if (info.TryGetString("ErrorCode", out string errorCode))
                {
                    this.ErrorCode = errorCode;
                }

                if (info.TryGetString("NextOperation", out string nextOperation))
                {
                    this.NextOperation = nextOperation;
                }

                if (info.TryGetString("Param", out string param))
                {
                    this.Param = param;
                }

                // Caller is read with SerializationInfo.GetValue, which throws a
                // SerializationException when the entry is missing rather than skipping it. The as
                // cast yields null if the stored object has another type.
                this.Caller = info.GetValue("Caller", typeof(AppExceptionCallerInfo)) as AppExceptionCallerInfo;
            }
        }

        /// <summary>
        /// Entry names must match the ones read by the protected constructor above, or the values
        /// are lost on deserialization.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                info.TrySetEnum<AppExceptionType>("Type", this.Type);
                info.TrySetString("ErrorCode", this.ErrorCode);
                info.TrySetString("NextOperation", this.NextOperation);
                info.TrySetString("Param", this.Param);
                // AppExceptionCallerInfo is itself ISerializable, so its own GetObjectData writes
                // its three values.
                info.AddValue("Caller", Caller, typeof(AppExceptionCallerInfo));
            }

            // Called last so the base adds its standard entries, such as message and inner
            // exception, to the same info.
            base.GetObjectData(info, context);
        }

        #endregion
    }

    /// <summary>
    /// AppException生成時の呼び出し元情報
    /// </summary>
    [Serializable]
    public class AppExceptionCallerInfo : ISerializable
    {
        /// <summary>
        /// 呼び出し元情報：呼び出し元ファイルパス
        /// </summary>
        public string FilePath { get; private set; } = string.Empty;

        /// <summary>
        /// 呼び出し元情報：呼び出し元ファイルの行コード番号
        /// </summary>
        public int LineNumber { get; private set; } = -1;

        /// <summary>
        /// 呼び出し元情報：呼び出し元メソッド名
        /// </summary>
        public string Method { get; private set; } = string.Empty;

        #region constructors
        /// <summary>
        /// Values are stored as given; a null path or method replaces the string.Empty defaults
        /// with null.
        /// </summary>
        public AppExceptionCallerInfo(
            string filePath,
            int lineNumber,
            string method)
        {
            this.FilePath = filePath;
            this.LineNumber = lineNumber;
            this.Method = method;
        }
        #endregion

        #region ISerializable

        /// <summary>
        /// Entries whose TryGet helper returns false keep the defaults: an empty string for the
        /// path and method, and -1 for the line.
        /// </summary>
        protected AppExceptionCallerInfo(SerializationInfo serializationInfo,
                                         StreamingContext streamingContext)
        {
            if (serializationInfo != null)
            {
                if (serializationInfo.TryGetString("FilePath", out string filePath))
                {
                    this.FilePath = filePath;
                }

                if (serializationInfo.TryGetInt("LineNumber", out int lineNumber))
                {
                    this.LineNumber = lineNumber;
                }

                if (serializationInfo.TryGetString("Method", out string method))
                {
                    this.Method = method;
                }
            }
        }

        /// <summary>
        /// Writes the three keys read back by the protected constructor; a rename on one side must
        /// be matched on the other.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                info.TrySetString("FilePath", this.FilePath);
                info.TrySetInt("LineNumber", this.LineNumber);
                info.TrySetString("Method", this.Method);
            }
        }

        #endregion
    }

    /// <summary>
    /// Builds dictionaries to pass as debugInfo to AppException. Their keys ("url", "location",
    /// "httpStatus", "httpStatusCode") do not clash with the "errorCode" and "caller" entries the
    /// constructors add.
    /// </summary>
    public static class AppExceptionDebugInfoFactory
    {
        /// <summary>
        /// Always returns a new dictionary, never null; a null or empty url gives an empty one.
        /// </summary>
        public static Dictionary<string, string> FromUrl(string url)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(url))
            {
                dictionary.Add("url", url);
            }

            return dictionary;
        }

        /// <summary>
        /// A null response gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> FromHttpResponse(HttpResponseMessage message)
        {
            var dictionary = new Dictionary<string, string>();
            if (message != null)
            {
                if (message.RequestMessage != null)
                {
                    // The "url" key is present whenever a request message exists, with an empty
                    // string if it has no RequestUri.
                    dictionary.Add("url", message.RequestMessage.RequestUri?.ToString() ?? string.Empty);
                }
                if (message.Headers != null)
                {
                    // The "location" key is present even when the header is absent, with an empty
                    // string as its value.
                    dictionary.Add("location", message.Headers.Location?.ToString() ?? string.Empty);
                }

                // Chooses between two keys. A 404 with reason "Not Found" gives httpStatus = "404:
                // Not Found"; the same status with an empty reason gives httpStatusCode = "404".
                if (!string.IsNullOrEmpty(message.ReasonPhrase))
                {
                    dictionary.Add("httpStatus", $"{(int)message.StatusCode}: {message.ReasonPhrase}");
                }
                else
                {
                    dictionary.Add("httpStatusCode", $"{(int)message.StatusCode}");
                }
            }

            return dictionary;
        }

        /// <summary>
        /// 辞書にまとめる
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="addition"></param>
        /// <returns></returns>
        public static IDictionary<string, string> Merge(this IDictionary<string, string> dictionary, IDictionary<string, string>? addition)
        {
            // Modifies and returns the first dictionary itself, so calls can be chained as an
            // extension. A null addition leaves it unchanged.
            if (addition != null)
            {
                foreach (var element in addition)
                {
                    if (!dictionary.ContainsKey(element.Key))
                    {
                        dictionary.Add(element);
                    }
                    else
                    {
                        // A key that already exists is overwritten. Example: {"url":"a"} merged
                        // with {"url":"b","location":""} becomes {"url":"b","location":""}.
                        dictionary[element.Key] = element.Value;
                    }
                }
            }

            return dictionary;
        }
    }

    /// <summary>
    /// Static helpers that classify caught exceptions so callers can choose a message, such as
    /// MESSAGE_NETWORK_TIMEOUT_ERROR or the storage messages.
    /// </summary>
    public static class AppExceptionHandler
    {
        /// <summary>
        /// アプリケーションの例外がタイムアウト例外かどうか調べる
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsTimeoutException(Exception exception)
        {
            // An AppException with an inner exception is judged only by that inner exception. One
            // without an inner exception matches none of the later tests and returns false.
            if (exception is AppException appException
                && appException.InnerException != null)
            {
                return IsTimeoutException(appException.InnerException);
            }

            if (exception is AggregateException aggrExc)
            {
                // Flatten lifts exceptions out of nested AggregateExceptions, so one timeout
                // anywhere among them returns true. If none of them is a timeout, the later tests
                // do not match an AggregateException and the result is false.
                aggrExc = aggrExc.Flatten();
                foreach (var innerExc in aggrExc.InnerExceptions)
                {
                    if (IsTimeoutException(innerExc))
                    {
                        return true;
                    }
                }
            }

            // Only the Timeout status counts; other WebException statuses fall through to false.
            if (exception is System.Net.WebException webExc
                && webExc.Status == System.Net.WebExceptionStatus.Timeout)
            {
                return true;
            }

            // Only the direct inner exception is checked for TimeoutException. The message test is
            // done in lower case, so "Timed Out" also matches.
            if (exception is System.Net.Http.HttpRequestException httpReqExc)
            {
                if (httpReqExc.InnerException is TimeoutException)
                {
                    return true;
                }

                if (httpReqExc?.Message?.ToLower()?.Contains("timed out") == true)
                {
                    return true;
                }
            }

            if (exception is TimeoutException)
            {
                return true;
            }

            // A cancellation is counted only through its inner exception; an
            // OperationCanceledException with no inner exception returns false.
            if (exception is OperationCanceledException opCanExc && opCanExc.InnerException != null)
            {
                return IsTimeoutException(opCanExc.InnerException);
            }

            return false;
        }

        /// <summary>
        /// Extension method on IOException. A null exception or an empty message returns false.
        /// Otherwise the lowercased message is searched for three phrases, so "Disk Full" or
        /// "ENOSPC" also match.
        /// </summary>
        public static bool IsDiskFullException(this IOException exception)
        {
            if (!string.IsNullOrEmpty(exception?.Message))
            {
                var temp = exception.Message.ToLower();
                if (temp.Contains("no space left on device"))
                {
                    return true;
                }

                if (temp.Contains("disk full"))
                {
                    return true;
                }

                if (temp.Contains("enospc"))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
