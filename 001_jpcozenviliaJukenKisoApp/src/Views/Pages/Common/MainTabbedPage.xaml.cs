/*
 * Hosts the app's main tabs once startup or login has finished. On resume it records the MainPage
 * launch state and, when the launch parameters target a unit or subunit list, switches to the
 * unit-select tab.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;

public partial class MainTabbedPage : BaseTabbedPage
{
    /// <summary>
    /// Position within Children as the tabs are declared, so reordering the tabs requires changing
    /// this index.
    /// </summary>
    private readonly int TAB_INDEX_UNIT_SELECT = 1;

    //====================================================================================================
    // コンストラクタ
    //====================================================================================================
    public MainTabbedPage()
    {
        InitializeComponent();
    }

    //====================================================================================================
    // イベントハンドラ
    //====================================================================================================
    /// <summary>
    /// OnResume イベントハンドラです。
    /// Pop で前画面に戻った際の onResume で呼ばれます。
    /// </summary>
    protected override void OnResume()
    {
        // 親元の OnResume 呼出
        base.OnResume();

        // Only when IsInit holds does the page update the launch state and possibly jump to the
        // unit-select tab; otherwise a resume keeps whatever tab is current.
        if (IsInit)
        {
            // 起動状態モデル：起動状態を更新する
            AppLauncherModel.Instance.SetLaunchState(AppLauncherModel.LaunchState.MainPage);

            // ユニット一覧画面、サブユニット一覧画面の起動パラメータがある場合
            if (AppLauncherModel.Instance.HasUnitListLaunchParams(out _, out _) || AppLauncherModel.Instance.HasSubunitListLaunchParams(out _, out _, out _))
            {
                // ユニット選択タブの選択
                CurrentPage = Children[TAB_INDEX_UNIT_SELECT];
            }
        }
    }
}
