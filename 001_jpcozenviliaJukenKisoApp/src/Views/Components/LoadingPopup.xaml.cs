/*
 * Modal loading popup with a lazily created shared Instance. Tapping outside cannot dismiss it, so
 * Show and Hide control its lifetime.
 */
using CommunityToolkit.Maui.Views;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class LoadingPopup : ExPopup
{
    private static LoadingPopup singletonInstance;
    public static LoadingPopup Instance
    {
        get
        {
            if (singletonInstance == null)
            {
                // Created on first read and reused afterwards. The public constructor still allows
                // separate instances.
                singletonInstance = new();
            }
            return singletonInstance;
        }
    }
    public LoadingPopup()
    {
        InitializeComponent();
        CanBeDismissedByTappingOutsideOfPopup = false;
    }

    public void Show(Page page)
    {
        page.ShowPopup(this);
    }

    public void Hide()
    {
        Close();
    }
}
