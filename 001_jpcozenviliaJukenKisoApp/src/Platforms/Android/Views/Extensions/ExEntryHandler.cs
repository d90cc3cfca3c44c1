/*
 * Extends the Android entry handler so an ExEntry's padding, background and edit menu take effect
 * on the AppCompatEditText. ConnectHandler subscribes to the element's PropertyChanged, applies
 * padding once and runs InitSetting; DisconnectHandler removes the subscription, so padding
 * follows later changes only while connected. Background and menu settings are read once at
 * connect, so changing them afterwards has no effect here. DisableActionCallback empties the menus
 * for both caret insertion and text selection.
 */
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Handlers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Platforms.Android.Views.Extensions;

public class ExEntryHandler : EntryHandler
{
    protected override AppCompatEditText CreatePlatformView()
    {
        return base.CreatePlatformView();
    }

    protected override void ConnectHandler(AppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);

        if (VirtualView is ExEntry element && PlatformView != null)
        {
            // Padding is tracked through PropertyChanged rather than a property mapper, so the
            // same handler method must be removed in DisconnectHandler or the element's event
            // keeps a reference to this handler.
            element.PropertyChanged += Element_PropertyChanged;
            SetPadding(PlatformView, element.Padding);
            InitSetting(element, PlatformView);
        }
    }

    protected override void DisconnectHandler(AppCompatEditText platformView)
    {
        base.DisconnectHandler(platformView);

        if (VirtualView is ExEntry element && PlatformView != null)
        {
            element.PropertyChanged -= Element_PropertyChanged;
        }
    }

    private void Element_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (VirtualView is ExEntry element && PlatformView != null)
        {
            if (ExEntry.PaddingProperty.PropertyName.Equals(e.PropertyName))
            {
                SetPadding(PlatformView, element.Padding);
            }
        }
    }

    /// <summary>
    /// Padding is multiplied by the display density, e.g. Left 10 at density 2.625 gives 26
    /// pixels.
    /// </summary>
    private void SetPadding(AppCompatEditText control, Microsoft.Maui.Thickness padding)
    {
        control.SetPadding(
            Convert.ToInt32(Math.Round(Context.Resources.DisplayMetrics.Density * padding.Left)),
            Convert.ToInt32(Math.Round(Context.Resources.DisplayMetrics.Density * padding.Top)),
            Convert.ToInt32(Math.Round(Context.Resources.DisplayMetrics.Density * padding.Right)),
            Convert.ToInt32(Math.Round(Context.Resources.DisplayMetrics.Density * padding.Bottom)));
    }

    private void InitSetting(ExEntry element, AppCompatEditText control)
    {
        if (!element.IsBackgroundVisible)
        {
            // A transparent tint hides the default background's colour; when IsBackgroundVisible
            // is true nothing is changed and the platform default stays.
            control.BackgroundTintList = ColorStateList.ValueOf(global::Android.Graphics.Color.Transparent);
        }

        if (!element.IsEditMenuEnabled)
        {
            // Both callbacks are needed: insertion covers the menu shown at the caret (paste),
            // selection covers the menu for highlighted text (copy, cut).
            control.CustomInsertionActionModeCallback = new DisableActionCallback();
            control.CustomSelectionActionModeCallback = new DisableActionCallback();
        }
    }
}

/// <summary>
/// Keeps the action mode alive but with no items: create and prepare both strip the menu and return
/// true, and clicks are reported as unhandled.
/// </summary>
class DisableActionCallback : Java.Lang.Object, ActionMode.ICallback
{
    public bool OnActionItemClicked(ActionMode? mode, IMenuItem? item) { return false; }
    public bool OnCreateActionMode(ActionMode? mode, IMenu? menu)
    {
        if (menu?.Size() > 0)
        {
            var size = menu.Size();
            // Ids are collected first and removed afterwards, because removing by index inside the
            // loop would shift later items and skip some; with 3 items, removing index 0 moves the
            // old index 1 to 0.
            var removeItemIds = new List<int>();
            for (int i = 0; i < size; ++i)
            {
                removeItemIds.Add(menu.GetItem(i).ItemId);
            }
            foreach (var id in removeItemIds)
            {
                menu.RemoveItem(id);
            }
        }
        return true;
    }

    public void OnDestroyActionMode(ActionMode? mode) { }
    public bool OnPrepareActionMode(ActionMode? mode, IMenu? menu)
    {
        // Prepare runs again whenever the mode is refreshed, so any items present at that point
        // are cleared the same way.
        if (menu?.Size() > 0)
        {
            var size = menu.Size();
            var removeItemIds = new List<int>();
            for (int i = 0; i < size; ++i)
            {
                removeItemIds.Add(menu.GetItem(i).ItemId);
            }
            foreach (var id in removeItemIds)
            {
                menu.RemoveItem(id);
            }
        }
        return true;
    }
}
