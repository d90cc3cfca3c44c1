namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ScrollView拡張
/// </summary>
public class ExScrollView : ScrollView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExScrollView()
    {
    }
}
