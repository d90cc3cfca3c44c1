// 代替 (stand-in): NuGet パッケージ Plugin.Firebase.Analytics の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
// 送信の代わりにコンソールへ 1 行ずつ書き、実行時にアプリが何を送ったか分かるようにする。
namespace Plugin.Firebase.Analytics
{
    /// <summary>
    /// Firebase アナリティクス
    /// </summary>
    public interface IFirebaseAnalytics
    {
        bool IsAnalyticsCollectionEnabled { get; set; }

        void SetUserId(string? id);

        void SetUserProperty(string name, string? value);

        void LogEvent(string eventName, IDictionary<string, object> parameters);
    }

    /// <summary>
    /// Firebase アナリティクスの共有インスタンス
    /// </summary>
    public static class CrossFirebaseAnalytics
    {
        public static IFirebaseAnalytics Current { get; } = new FirebaseAnalyticsImplementation();

        private sealed class FirebaseAnalyticsImplementation : IFirebaseAnalytics
        {
            /// <summary>
            /// Only a flag here: setting it to false does not stop the calls below from writing,
            /// unlike Firebase, where turning collection off stops events being collected.
            /// </summary>
            public bool IsAnalyticsCollectionEnabled { get; set; } = true;

            public void SetUserId(string? id)
            {
                Console.WriteLine($"[Firebase Analytics] SetUserId {id ?? "(null)"}");
            }

            public void SetUserProperty(string name, string? value)
            {
                Console.WriteLine($"[Firebase Analytics] SetUserProperty {name}={value ?? "(null)"}");
            }

            public void LogEvent(string eventName, IDictionary<string, object> parameters)
            {
                var values = string.Join(", ", parameters.Select(p => $"{p.Key}={p.Value}"));
                Console.WriteLine($"[Firebase Analytics] LogEvent {eventName} {{{values}}}");
            }
        }
    }
}
