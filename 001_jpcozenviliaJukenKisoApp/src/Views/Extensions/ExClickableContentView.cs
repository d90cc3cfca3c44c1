/*
 * Makes a content view tappable: the constructor adds a TapGestureRecognizer, and each tap on an
 * enabled, visible view raises Clicked, then executes the bindable Command with CommandParameter
 * when CanExecute allows. Dispose detaches the handler and removes the recognizer, then defers to
 * ExContentView.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions
{
    public class ExClickableContentView : ExContentView
    {
        private TapGestureRecognizer recognizer;
        public ExClickableContentView() : base()
        {
            recognizer = new TapGestureRecognizer();
            recognizer.Tapped += OnTapped;
            GestureRecognizers.Add(recognizer);
        }

        public event EventHandler Clicked;

        private void OnTapped(object sender, EventArgs e)
        {
            // Taps arriving while the view is disabled or hidden are ignored completely.
            if (IsEnabled && IsVisible)
            {
                Clicked?.Invoke(this, EventArgs.Empty);

                // Clicked subscribers run before the command; a null Command or false CanExecute
                // suppresses only the command.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks only for a disposing call while IsDisposed is still false; clearing
            // recognizer keeps a repeated pass from removing it again.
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

        public static readonly BindableProperty CommandProperty = ExBindableProperty.Create<ExClickableContentView, ICommand>(propertyName: nameof(Command));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandParameterProperty = ExBindableProperty.Create<ExClickableContentView, object>(propertyName: nameof(CommandParameter));
        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
