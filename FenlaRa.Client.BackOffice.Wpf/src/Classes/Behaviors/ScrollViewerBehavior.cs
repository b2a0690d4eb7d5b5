/*
 * Defines an attached double property, VerticalOffset, whose changes scroll a ScrollViewer to the
 * new offset, so the offset can be driven by a binding or style even though
 * ScrollViewer.VerticalOffset itself is read-only.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class ScrollViewerBehavior
    {
        private static void OnVerticalOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = target as ScrollViewer;
            // On any element that is not a ScrollViewer the value is stored but has no effect.
            if (scrollViewer != null)
                scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
        }

        /// <summary>
        /// The default is 0.0 and the callback runs only when the value changes, so setting 0 on a
        /// fresh element does not scroll.
        /// </summary>
        public static DependencyProperty VerticalOffsetProperty =
            DependencyProperty.RegisterAttached(
            "VerticalOffset",
            typeof(double),
            typeof(ScrollViewerBehavior),
            new UIPropertyMetadata(0.0, OnVerticalOffsetChanged));

        public static void SetVerticalOffset(FrameworkElement target, double value)
        { target.SetValue(VerticalOffsetProperty, value); }

        public static double GetVerticalOffset(FrameworkElement target)
        { return (double)target.GetValue(VerticalOffsetProperty); }
    }
}
