using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace System.Windows.Forms
{
    /// <summary>
    /// Provides DPI rescaling for WPF windows hosting WinForms controls.
    /// </summary>
    public static class DpiRescaler
    {
        /// <param name="window">The WPF window that owns the hosted control.</param>
        /// <param name="control">The WinForms control to rescale (root, e.g. Report).</param>
        /// <param name="wpfControl">The WPF wrapper (WindowsFormsHost) hosting the WinForms control.</param>
        /// <param name="handler">
        /// The WinForms DPI changed handler.
        /// Called after scaling, on the UI thread.
        /// </param>
        public static void Install(
            Window window,
            Control control,
            UIElement wpfControl,
            EventHandler handler)
        {
            // With no window there is nothing to subscribe to, so nothing is installed.
            if (window == null)
                return;

            window.DpiChanged += (s, e) =>
            {
                // DpiChanged is a routed event, so descendants of the window can raise it too;
                // only the window's own event triggers rescaling.
                if (e.Source != window)
                    return; // ignore events raised by child elements

                // Walk the control tree and call BeforeDpiChange where required.
                // We use a single pass both to collect controls and call the action.
                var controls = new List<Control>();
                // Every control in the tree gets BeforeDpiChange before the work is posted, while
                // the old layout is still in place.
                ForEachControl(control, (Control c) =>
                {
                    c.BeforeDpiChange();
                    controls.Add(c);
                });

                // Prevent visible flash: hide overlay control during rescaling
                wpfControl.Visibility = Visibility.Hidden;

                // Post rescaling to the dispatcher queue.
                window.Dispatcher.InvokeAsync(() =>
                {
                    var container = control as ContainerControl;
                    // Without a ContainerControl the factor is the ratio of horizontal DPI, e.g.
                    // 144 / 96 gives 1.5; otherwise it comes from the container's current
                    // DeviceDpi over its AutoScaleDimensions width.
                    float rescale = container == null
                        ? (float)(e.NewDpi.PixelsPerInchX / e.OldDpi.PixelsPerInchX)
                        : container.DeviceDpi / container.AutoScaleDimensions.Width;

                    // Reverse order so children are scaled before parents.
                    controls.Reverse();
                    // The list holds parents before children because ForEachControl visits a control before
                    // its children, so the reversed list scales children first.
                    controls.ForEach((Control c) => c.AfterDpiChange(rescale));

                    // Let the control handle its own re-painting
                    handler.Invoke(control, e);

                    // Restore overlay control
                    wpfControl.Visibility = Visibility.Visible;
                    // The host fades from transparent to opaque over 100 so the rescaled content
                    // does not pop in.
                    Helper.AnimateOpacity(wpfControl, 0.0, 1.0, 100);

                    // Restore WPF keyboard focus after WinForms rehosting
                    FocusManager.GetFocusedElement(window)?.Focus();
                });
            };
        }

        // applies a function to control and its children
        internal static void ForEachControl(Control control, Action<Control> action)
        {
            action(control);

            foreach (Control c in control.Controls)
                ForEachControl(c, action);
        }
    }
}
