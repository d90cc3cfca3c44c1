/*
 * Makes a border tappable: the constructor attaches a TapGestureRecognizer whose taps, while the
 * view is enabled and visible, raise Clicked and then run the bindable Command with
 * CommandParameter. Dispose unhooks the handler and removes the recognizer before the base marks
 * the object disposed.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions
{
    public class ExClickableBorder : ExBorder
    {
        private TapGestureRecognizer recognizer;

        public ExClickableBorder() : base()
        {
            recognizer = new TapGestureRecognizer();
            recognizer.Tapped += OnTapped;
            GestureRecognizers.Add(recognizer);
        }

        public event EventHandler Clicked;

        private void OnTapped(object sender, EventArgs e)
        {
            // Taps on a disabled or hidden border are dropped, so neither Clicked nor Command
            // fires.
            if (IsEnabled && IsVisible)
            {
                Clicked?.Invoke(this, EventArgs.Empty);

                // Clicked handlers run first; a null Command or false CanExecute skips only the
                // command.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Must run before base.Dispose, which sets IsDisposed; calling the base first would
            // skip unhooking the recognizer.
            if (disposing && !IsDisposed)
            {
                if (recognizer != null)
                {
                    recognizer.Tapped -= OnTapped;
                    GestureRecognizers.Remove(recognizer);
                }
                recognizer = null;
            }
            base.Dispose(disposing);
        }

        public static readonly BindableProperty CommandProperty = ExBindableProperty.Create<ExClickableBorder, ICommand>(propertyName: nameof(Command));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandParameterProperty = ExBindableProperty.Create<ExClickableBorder, object>(propertyName: nameof(CommandParameter));
        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
