/*
 * Attached FocusElement property for ListBox elements: each selection change finds the enclosing
 * framework View, looks up a TextBox with the stored name inside it, focuses it and moves the
 * caret to the end. Without an enclosing View nothing happens, and there is no fallback search
 * through Grids as there is in SetFocusOnClick.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class SetFocusOnSelectionChanged
    {
        public static readonly DependencyProperty FocusElementProperty =
               DependencyProperty.RegisterAttached("FocusElement", typeof(string), typeof(SetFocusOnSelectionChanged), new UIPropertyMetadata(string.Empty, OnFocusElementChanged));

        public static string GetFocusElement(DependencyObject obj)
        {
            return (string)obj.GetValue(FocusElementProperty);
        }

        public static void SetFocusElement(DependencyObject obj, string value)
        {
            obj.SetValue(FocusElementProperty, value);
        }

        private static void OnFocusElementChanged(System.Windows.DependencyObject dpo, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Only ListBox hosts are wired; on other elements the property is stored but does
            // nothing.
            var item = dpo as ListBox;

            if(item != null)
            {
                // Removing before adding keeps exactly one SelectionChanged subscription when the
                // property is set more than once.
                item.SelectionChanged -= OnSelectionChanged;
                item.SelectionChanged += OnSelectionChanged;
            }
        }

        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var frameworkElement = sender as DependencyObject;
                if (frameworkElement == null)
                    return;

                var parent = frameworkElement.FindVisualParent<CODE.Framework.Wpf.Mvvm.View>();
                // A ListBox outside any View stops here.
                if (parent == null)
                    return;
                var elem = parent.FindChild<TextBox>(GetFocusElement(frameworkElement));
                if (elem != null)
                {
                    elem.Focus();
                    // Placing the caret at the end lets typing continue after the existing text.
                    elem.CaretIndex = elem.Text.Length;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged so a failed lookup does not escape the selection handler.
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex);
            }
        }
    }
}
