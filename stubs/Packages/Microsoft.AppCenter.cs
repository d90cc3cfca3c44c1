// 代替 (stand-in): NuGet パッケージ Microsoft.AppCenter.Crashes の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
// Android 専用の AppCenter.Start と Microsoft.AppCenter.Analytics は MainActivity.cs と共にビルド対象外のため持たない。
// 送信の代わりにコンソールへ 1 行書き、実行時にアプリが何を送ったか分かるようにする。
namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// クラッシュ・エラー送信
    /// </summary>
    public static class Crashes
    {
        /// <summary>
        /// 処理済みのエラーを送信する
        /// </summary>
        /// <param name="exception">例外</param>
        /// <param name="properties">付加情報</param>
        public static void TrackError(Exception exception, IDictionary<string, string>? properties = null)
        {
            var line = $"[AppCenter Crashes] TrackError {exception.GetType().FullName}: {exception.Message}";
            if (properties != null)
            {
                line += " {" + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}")) + "}";
            }
            Console.WriteLine(line.ReplaceLineEndings(" "));
        }
    }
}
