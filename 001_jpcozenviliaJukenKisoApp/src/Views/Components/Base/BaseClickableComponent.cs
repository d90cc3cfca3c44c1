/*
 * Adds tap handling to a base component. The constructor attaches a tap gesture recognizer, and
 * its handler does nothing unless the view is enabled and visible. When it does run, it first
 * raises Clicked and then runs Command with CommandParameter if CanExecute allows. Dispose unhooks
 * the handler and removes the recognizer.
 */
using System;
using System.Windows.Input;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components.Base;

public class BaseClickableComponent : BaseComponent
{
    private TapGestureRecognizer recognizer;

    public static readonly BindableProperty CommandProperty =
        Extensions.ExBindableProperty.Create<BaseClickableComponent, ICommand>(
            nameof(Command));

    public static readonly BindableProperty CommandParameterProperty =
       Extensions.ExBindableProperty.Create<BaseClickableComponent, object>(
           nameof(CommandParameter));

    public ICommand Command
    {
        get => (ICommand)this.GetValue(CommandProperty);
        set => this.SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => this.GetValue(CommandParameterProperty);
        set => this.SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Raised on every accepted tap, whether or not Command is set or can execute.
    /// </summary>
    public new event EventHandler Clicked;

    public BaseClickableComponent() : base()
    {
        this.recognizer = new TapGestureRecognizer();
        this.recognizer.Tapped += this.OnTapped;
        this.GestureRecognizers.Add(this.recognizer);
    }

    private void OnTapped(object sender, System.EventArgs e)
    {
        // Both checks are read at tap time, so a view disabled or hidden after construction stops
        // reacting without unhooking anything.
        if (this.IsEnabled && this.IsVisible)
        {
            this.Clicked?.Invoke(this, EventArgs.Empty);

            // CommandParameter is passed to both CanExecute and Execute, so the command sees the
            // same value in each call.
            if (this.Command != null && this.Command.CanExecute(this.CommandParameter))
            {
                this.Command.Execute(this.CommandParameter);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && !this.IsDisposed)
        {
            if (this.recognizer != null)
            {
                this.recognizer.Tapped -= this.OnTapped;
                this.GestureRecognizers.Remove(this.recognizer);
            }
            // Clearing the field makes a second Dispose call skip the unhook and removal even if
            // IsDisposed stays false.
            this.recognizer = null;
        }
        base.Dispose(disposing);
    }
}
