/*
 * Overlay that holds a GetUnitsApiResponse as a bindable property and passes taps on its button to
 * OverlayOkBtnTappedEvent. IsSetOverlayOkBtnTappedEvent lets callers check whether a handler is
 * attached. The OnPropertyChanged override adds nothing beyond the base behaviour.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components;

public partial class UnitSelectProgressHelpOverlay : BaseComponent
{
    #region "DependencyProperty"
    /// <summary>
    /// Registered with this overlay as the declaring type.
    /// </summary>
    public static readonly BindableProperty UnitsInfoProperty =
        Extensions.ExBindableProperty.Create<UnitSelectProgressHelpOverlay, GetUnitsApiResponse>(
            nameof(UnitsInfo));
    #endregion

    #region "Public Property"
    public GetUnitsApiResponse UnitsInfo
    {
        get => (GetUnitsApiResponse)this.GetValue(UnitsInfoProperty);
        set => this.SetValue(UnitsInfoProperty, value);
    }
    #endregion

    /// <summary>
    /// OKボタンクリックイベント.
    /// </summary>
    public System.EventHandler? OverlayOkBtnTappedEvent;
    /// <summary>
    /// OKボタンクリックのイベントハンドラを登録しているか.
    /// </summary>
    public bool IsSetOverlayOkBtnTappedEvent
    {
        get
        {
            // A null delegate makes the lifted comparison null > 0 false, so the property reports
            // false until a handler is assigned.
            return this.OverlayOkBtnTappedEvent?.GetInvocationList()?.Length > 0;
        }
    }

    public UnitSelectProgressHelpOverlay()
    {
        InitializeComponent();
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
    }

    private void Button_Clicked(object sender, System.EventArgs e)
    {
        // The button is passed as sender, and with no handler attached the tap has no effect.
        this.OverlayOkBtnTappedEvent?.Invoke(sender, e);
    }
}
