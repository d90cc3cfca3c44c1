namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// JSインターフェースリクエストのパラメータを表すクラスの基底クラス
    /// </summary>
    public class JSInterfaceRequestParam
    {
    }
}
