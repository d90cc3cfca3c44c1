/*
 * Adds IDisposable to MAUI's BoxView so subclasses can release their own resources.
 */
using System;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions
{
    public class ExBoxView : BoxView, IDisposable
    {
        public ExBoxView() : base() { }
        protected bool IsDisposed { get; private set; } = false;

        protected virtual void Dispose(bool disposing)
        {
            // Only records disposal; subclasses override this, check IsDisposed, then call it
            // last.
            if (!IsDisposed)
            {
                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
