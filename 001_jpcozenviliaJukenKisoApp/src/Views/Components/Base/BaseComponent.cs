/*
 * Base for the app's components that gives each instance its own KzemiDebugger, obtained for it at
 * construction.
 */
using jp.co.zenvilia.KzemiApiClient.Debugs;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components.Base;

public class BaseComponent : Extensions.ExContentView
{
    protected KzemiDebugger Debugger;

    public BaseComponent()
    {
        this.Debugger = KzemiDebugger.Get(this);
    }
}
