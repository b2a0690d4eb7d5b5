/*
 * Attached bool property that moves keyboard focus to an element when set to true, after a wait.
 * The wait runs on a worker thread through the delegate's BeginInvoke, then FocusDelayedEnd is
 * sent back through the application dispatcher. If the element is not visible yet, the whole
 * delayed cycle repeats with the same delay.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class ElementProperties
    {
        public static DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(ElementProperties),
                new UIPropertyMetadata(false, OnIsFocusedChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        public static void OnIsFocusedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var element = (UIElement)obj;
            // Only a change to true focuses; setting false does nothing, and non-focusable
            // elements are skipped.
            if ((bool)args.NewValue && element.Focusable)
                Focus(element, true);
        }

        public static void Focus(UIElement element, bool isDelayed, int delay = 200)
        {
            if (isDelayed)
            {
                Action<UIElement, int> d = FocusDelayedBegin;
                // Runs FocusDelayedBegin asynchronously, so the sleep does not block the caller's
                // thread.
                d.BeginInvoke(element, delay, null, null);
            }
            else
            {
                element.Focus();
            }
        }
        public static void FocusDelayedBegin(UIElement element, int delay)
        {
            Thread.Sleep(delay);
            Action<UIElement, int> d = FocusDelayedEnd;
            // With no current application or dispatcher, the focus request is dropped without any
            // error.
            if (Application.Current != null && Application.Current.Dispatcher != null)
            {
                try
                {
                    Application.Current.Dispatcher.BeginInvoke(d, DispatcherPriority.Normal, new object[] { element, delay });
                }
                catch
                {
                    // ignored
                }
            }
        }

        public static void FocusDelayedEnd(UIElement element, int delay)
        {
            if (element == null)
                return;
            if (element.IsVisible)
            {
                element.Focus();
                return;
            }

            // The element is not visible yet, so another delayed attempt is scheduled; with the
            // default 200 ms this retries every 200 ms until the element becomes visible.
            Focus(element, true, delay);
        }
    }
}
