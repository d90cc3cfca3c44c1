#if !ANDROID
namespace jp.co.zenvilia.JukenKisoApp.Services;

/// <summary>
/// Android 以外の読み込み中ダイアログサービス（Android は Platforms.Android.Services の実装を使う）
/// </summary>
public class LoadingDialogService : ILoadingDialogService
{
}
#endif
