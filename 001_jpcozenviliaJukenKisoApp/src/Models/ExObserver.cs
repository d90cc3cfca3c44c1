namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// 画面間で値の変更を通知するためのオブザーバー
    /// </summary>
    public class ExObserver
    {
    }
}
