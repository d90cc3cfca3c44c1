// 代替 (stand-in): NuGet パッケージ Plugin.Firebase.CloudMessaging の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
// Android 専用の FirebaseCloudMessagingImplementation は MainActivity.cs と共にビルド対象外のため持たない。
using System.Security.Cryptography;
using System.Text;

namespace Plugin.Firebase.CloudMessaging
{
    /// <summary>
    /// Firebase Cloud Messaging
    /// </summary>
    public interface IFirebaseCloudMessaging
    {
        Task CheckIfValidAsync();

        Task<string> GetTokenAsync();
    }

    /// <summary>
    /// Firebase Cloud Messaging の共有インスタンス
    /// </summary>
    public static class CrossFirebaseCloudMessaging
    {
        public static IFirebaseCloudMessaging Current { get; } = new FirebaseCloudMessagingImplementation();

        private sealed class FirebaseCloudMessagingImplementation : IFirebaseCloudMessaging
        {
            /// <summary>
            /// この端末で通知を受けられるか確認する (受けられない理由がないので、そのまま完了する)
            /// </summary>
            public Task CheckIfValidAsync()
            {
                return Task.CompletedTask;
            }

            /// <summary>
            /// この端末のトークンを返す (端末名から作るので、同じ端末では毎回同じ値になる)
            /// </summary>
            public Task<string> GetTokenAsync()
            {
                var hash = SHA256.HashData(Encoding.UTF8.GetBytes("fcm:" + Environment.MachineName));
                return Task.FromResult(Convert.ToHexString(hash).ToLowerInvariant());
            }
        }
    }
}
