// 代替 (stand-in): NuGet パッケージ Plugin.Firebase.Auth の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
namespace Plugin.Firebase.Auth
{
    /// <summary>
    /// Firebase 認証 (アプリはサービスに登録するだけで、メンバーは呼ばない)
    /// </summary>
    public interface IFirebaseAuth
    {
    }

    /// <summary>
    /// Firebase 認証の共有インスタンス
    /// </summary>
    public static class CrossFirebaseAuth
    {
        public static IFirebaseAuth Current { get; } = new FirebaseAuthImplementation();

        private sealed class FirebaseAuthImplementation : IFirebaseAuth
        {
        }
    }
}
