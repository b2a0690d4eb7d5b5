/*
 * Searches the WPF visual tree upward with VisualTreeHelper.GetParent, and downward breadth first
 * through one private search that GetFirstChildOfType, FindChild and FindChildByName each call
 * with a different match test. Focus does not focus at once; it schedules the focus on a
 * DispatcherTimer.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Finding elements up and down the visual tree, and focusing one after a delay.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The search starts at the element's parent, so the element itself is never returned even
        /// when it is a T. A null element, or a tree with no T above it, gives null.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }

        /// <summary>
        /// The first descendant of type T, searched breadth first.
        /// </summary>
        public static T GetFirstChildOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            // The match test accepts every T, so the result is the shallowest T, and the first one
            // in child order at that depth.
            return FindDescendant<T>(element, child => true);
        }

        /// <summary>
        /// Names are compared with exact, case-sensitive string equality. If several elements share
        /// the name, the one nearest the root wins.
        /// </summary>
        public static T FindChild<T>(this DependencyObject element, string childName) where T : FrameworkElement
        {
            return FindDescendant<T>(element, child => child.Name == childName);
        }

        public static FrameworkElement FindChildByName(this DependencyObject element, string childName)
        {
            return FindChild<FrameworkElement>(element, childName);
        }

        /// <summary>
        /// The root is never tested; each child is tested as it is reached. A match returns at
        /// once. A child that does not match is still queued, so its own subtree is searched after
        /// all nodes at the current depth. Returns null when the whole tree has no match.
        /// </summary>
        private static T FindDescendant<T>(DependencyObject element, Func<T, bool> matches) where T : DependencyObject
        {
            var queue = new System.Collections.Generic.Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    var typed = child as T;
                    if (typed != null && matches(typed)) return typed;
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        /// <summary>
        /// Focuses the element once the delay has passed, giving it keyboard focus too if asked.
        /// </summary>
        public static void Focus(this UIElement element, bool keyboardFocus, int delayMilliseconds)
        {
            // DispatcherTimer binds to the dispatcher of the calling thread, so the Tick handler
            // runs on that thread; call this from the UI thread that owns the element.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delayMilliseconds) };
            timer.Tick += (s, e) =>
            {
                // The timer is stopped first so it fires only once, even though a DispatcherTimer
                // otherwise repeats at its interval.
                timer.Stop();
                element.Focus();
                // element.Focus sets logical focus; Keyboard.Focus is needed as well when the
                // caller wants keystrokes to go to the element.
                if (keyboardFocus) Keyboard.Focus(element);
            };
            timer.Start();
        }
    }
}
