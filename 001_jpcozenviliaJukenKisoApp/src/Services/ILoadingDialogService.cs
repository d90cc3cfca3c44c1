namespace jp.co.zenvilia.JukenKisoApp.Services;

/// <summary>
/// プラットフォーム固有の読み込み中ダイアログを提供するサービス
/// </summary>
public interface ILoadingDialogService
{
}
