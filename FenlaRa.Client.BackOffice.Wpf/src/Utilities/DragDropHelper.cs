/*
 * Static look-ups used while dragging items. They find the item or container under a point, decide
 * which half of it the pointer is over from the host panel's orientation, and add or remove items
 * through ItemsSource when it is an IList, otherwise through Items. WpfUtils adds a walk up the
 * tree to the nearest ancestor of a given type.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Utilities
{
    /// <summary>
    /// Item and position look-ups for dragging within an items control or a panel.
    /// </summary>
    public static class DragDropHelper
    {
        /// <summary>
        /// The bound item under the point, or null between items.
        /// </summary>
        public static object GetDataObjectFromItemsControl(ItemsControl itemsControl, Point point)
        {
            var container = GetItemContainerFromPoint(itemsControl, point);
            // Null when the hit test finds nothing or the hit element lies in no item container.
            return container == null ? null : itemsControl.ItemContainerGenerator.ItemFromContainer(container);
        }

        /// <summary>
        /// The item container, or the panel's child, under the point.
        /// </summary>
        public static UIElement GetItemContainerFromPoint(FrameworkElement element, Point point)
        {
            var hit = element.InputHitTest(point) as DependencyObject;
            var itemsControl = element as ItemsControl;
            // For an items control the hit element is mapped to its item container. For any other
            // element the loop climbs to the ancestor that is a direct visual child of the
            // element, and returns null if the climb runs past the top of the tree.
            if (itemsControl != null)
                return hit == null ? null : itemsControl.ContainerFromElement(hit) as UIElement;
            while (hit != null && VisualTreeHelper.GetParent(hit) != element)
                hit = VisualTreeHelper.GetParent(hit);
            return hit as UIElement;
        }

        public static bool DoesItemExists(ItemsControl itemsControl, object item)
        {
            return itemsControl.Items.Contains(item);
        }

        public static void RemoveItem(ItemsControl itemsControl, object item)
        {
            // A bound ItemsSource has to be changed itself, because WPF does not allow Items to be
            // edited while ItemsSource is set.
            var source = itemsControl.ItemsSource as IList;
            if (source != null) source.Remove(item);
            else itemsControl.Items.Remove(item);
        }

        public static void AddItem(ItemsControl itemsControl, object item, int insertIndex)
        {
            var source = itemsControl.ItemsSource as IList;
            var count = source != null ? source.Count : itemsControl.Items.Count;
            // An index past the end is clamped to the count, so the item is appended; for example,
            // index 7 with 5 items inserts at 5.
            insertIndex = Math.Min(insertIndex, count);
            if (source != null) source.Insert(insertIndex, item);
            else itemsControl.Items.Insert(insertIndex, item);
        }

        /// <summary>
        /// True near the top edge, false near the bottom edge, null elsewhere.
        /// </summary>
        public static bool? IsMousePointerAtTop(FrameworkElement element, Point point)
        {
            // The bands are 10 units high at the top and bottom. With an ActualHeight of 200, Y 5
            // gives true, Y 195 gives false and Y 100 gives null.
            const double edge = 10;
            if (point.Y < edge) return true;
            if (point.Y > element.ActualHeight - edge) return false;
            return null;
        }

        public static ScrollViewer FindScrollViewer(DependencyObject element)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                // The search is depth-first in child order, and the first ScrollViewer found below
                // the element wins; the element itself is not tested.
                var found = child as ScrollViewer ?? FindScrollViewer(child);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Whether the pointer is over the first half of the item under it, across the items'
        /// orientation.
        /// </summary>
        public static bool IsPointInTopHalf(FrameworkElement element, DragEventArgs e)
        {
            var container = GetItemContainerFromPoint(element, e.GetPosition(element)) as FrameworkElement;
            // When no item is under the pointer, the pointer counts as being over the second half.
            if (container == null) return false;
            var position = e.GetPosition(container);
            return IsItemControlOrientationHorizontal(element)
                ? position.X < container.ActualWidth / 2
                : position.Y < container.ActualHeight / 2;
        }

        public static bool IsItemControlOrientationHorizontal(FrameworkElement element)
        {
            var itemsControl = element as ItemsControl;
            var panel = itemsControl == null ? element as Panel : FindItemsHost(itemsControl);
            var stackPanel = panel as StackPanel;
            var wrapPanel = panel as WrapPanel;
            // Only a StackPanel or WrapPanel set to Horizontal counts as horizontal; any other
            // panel, or no panel found, reads as vertical.
            return (stackPanel != null && stackPanel.Orientation == Orientation.Horizontal)
                   || (wrapPanel != null && wrapPanel.Orientation == Orientation.Horizontal);
        }

        private static Panel FindItemsHost(DependencyObject element)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var panel = child as Panel;
                // A depth-first search for the panel that hosts the items, which is the one with
                // IsItemsHost set.
                if (panel != null && panel.IsItemsHost) return panel;
                panel = FindItemsHost(child);
                if (panel != null) return panel;
            }
            return null;
        }
    }

    public static class WpfUtils
    {
        /// <summary>
        /// The element itself or its nearest visual ancestor of type T.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            return element as T;
        }
    }
}
