namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// Image拡張
/// </summary>
public class ExImage : Image
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExImage()
    {
    }
}
