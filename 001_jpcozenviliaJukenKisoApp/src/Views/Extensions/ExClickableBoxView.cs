/*
 * Makes a box view tappable: its own TapGestureRecognizer raises Clicked and then executes the
 * bindable Command with CommandParameter, but only while the view is enabled and visible. Dispose
 * removes the recognizer and its handler, then lets the base record disposal.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions
{
    public class ExClickableBoxView : ExBoxView
    {
        private TapGestureRecognizer recognizer;

        public ExClickableBoxView() : base()
        {
            recognizer = new TapGestureRecognizer();
            recognizer.Tapped += OnTapped;
            GestureRecognizers.Add(recognizer);
        }

        public event EventHandler Clicked;

        private void OnTapped(object sender, EventArgs e)
        {
            // A disabled or hidden box view ignores taps, firing neither Clicked nor Command.
            if (IsEnabled && IsVisible)
            {
                Clicked?.Invoke(this, EventArgs.Empty);

                // The event always precedes the command; without a Command, or when CanExecute
                // returns false, only Clicked fires.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Cleanup precedes base.Dispose because the base sets IsDisposed, which would
            // otherwise suppress this block.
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

        public static readonly BindableProperty CommandProperty = ExBindableProperty.Create<ExClickableBoxView, ICommand>(propertyName: nameof(Command));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandParameterProperty = ExBindableProperty.Create<ExClickableBoxView, object>(propertyName: nameof(CommandParameter));
        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
