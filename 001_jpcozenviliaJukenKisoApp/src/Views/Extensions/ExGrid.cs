namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// Grid拡張
/// </summary>
public class ExGrid : Grid
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExGrid()
    {
    }
}
