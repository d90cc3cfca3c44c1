/*
 * Gives a class a debug writer tied to its Type: Get wraps that Type in a weak reference, and the
 * WriteLine and WriteLineIf overloads accept a message, format, exception or value, with an
 * optional category. The compiler fills in the caller's line number and member name for the
 * caller-info parameters. Most overloads carry Conditional("DEBUG"), so calls to them are dropped
 * from builds that do not define that symbol. Each WriteLine and WriteLineIf overload first tries
 * to resolve the weak reference and returns if the Type is gone.
 */
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace jp.co.zenvilia.KzemiApiClient.Debugs
{
    public class KzemiDebugger
    {
        /// <summary>
        /// Holds the target Type weakly, so this instance on its own does not keep the Type alive.
        /// </summary>
        private readonly WeakReference<Type> weakTargetType;
        /// <summary>
        /// Each call creates a new instance, and nothing is cached. An argument typed as Type binds
        /// to this overload, so the target is that type itself.
        /// </summary>
        public static KzemiDebugger Get(Type targetType)
        {
            return new KzemiDebugger(targetType);
        }
        public static KzemiDebugger Get(object target)
        {
            return new KzemiDebugger(target);
        }

        private KzemiDebugger(Type targetType)
        {
            this.weakTargetType = new WeakReference<Type>(targetType);
        }
        /// <summary>
        /// Uses the runtime type of target. A null target throws NullReferenceException when
        /// GetType is called.
        /// </summary>
        private KzemiDebugger(object target)
        {
            this.weakTargetType = new WeakReference<Type>(target.GetType());
        }


        /// <summary>
        /// When callerLineNo and callerMethod are left out, the compiler fills in the calling line
        /// and member name.
        /// </summary>
        [Conditional("DEBUG")] public void WriteLine(
        string? message = null
        , [CallerLineNumber] int callerLineNo = -1
        , [CallerMemberName] string? callerMethod = null)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }

        /// <summary>
        /// This overload has no Conditional attribute, so its calls stay in builds without DEBUG.
        /// </summary>
        public void WriteLine(
            string? message
            , string? category
            , [CallerLineNumber] int callerLineNo = -1
            , [CallerMemberName] string? callerMethod = null)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }


        [Conditional("DEBUG")] public void WriteLine(string format, params object[] args)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }

        [Conditional("DEBUG")] public void WriteLine(
        Exception exception
        , [CallerLineNumber] int callerLineNo = -1
        , [CallerMemberName] string? callerMethod = null)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;

            if (exception is AppException appEx && appEx.InnerException is not null)
            {
            }

        }
    
        [Conditional("DEBUG")] public void WriteLine(
        Exception exception
        , string? category
        , [CallerLineNumber] int callerLineNo = -1
        , [CallerMemberName] string? callerMethod = null)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }

        [Conditional("DEBUG")] public void WriteLine(
        object? value
        , [CallerLineNumber] int callerLineNo = -1
        , [CallerMemberName] string? callerMethod = null)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }

        [Conditional("DEBUG")] public void WriteLine(
        object? value
        , string? category
        , [CallerLineNumber] int callerLineNo = -1
        , [CallerMemberName] string? callerMethod = null)
        {
            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }

        /// <summary>
        /// A false condition returns before the weak reference is touched.
        /// </summary>
        [Conditional("DEBUG")] public void WriteLineIf(
        bool condition
        , string? message = null
        , [CallerLineNumber] int callerLineNo = -1
        , [CallerMemberName] string? callerMethod = null)
        {
            if (!condition) return;

            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }
        
        /// <summary>
        /// Like the other category overload, this one has no Conditional attribute and is kept in
        /// every build.
        /// </summary>
        public void WriteLineIf(
            bool condition
            , string? message
            , string? category
            , [CallerLineNumber] int callerLineNo = -1
            , [CallerMemberName] string? callerMethod = null)
        {
            if (!condition) return;

            Type outType;
            if (!weakTargetType.TryGetTarget(out outType!)) return;
        }

        [Conditional("DEBUG")]
        public void WriteSeparator(string repeatString = "-", int length = 50)
        {
        }
    }
}
