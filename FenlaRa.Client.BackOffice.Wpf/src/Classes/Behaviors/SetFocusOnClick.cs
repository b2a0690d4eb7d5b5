/*
 * Attached FocusElement property naming a TextBox to focus when its host is used: on a Button it
 * hooks Click, on a ListBox it hooks SelectionChanged. The shared handler looks first for an
 * enclosing framework View and searches it for the named TextBox; with no View it walks outward
 * through enclosing Grids until one contains a match. The found TextBox is focused and its caret
 * moved to the end, and any exception is logged instead of raised.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class SetFocusOnClick
    {
        public static readonly DependencyProperty FocusElementProperty =
               DependencyProperty.RegisterAttached("FocusElement", typeof(string), typeof(SetFocusOnClick), new UIPropertyMetadata(string.Empty, OnFocusElementChanged));

        public static string GetFocusElement(DependencyObject obj)
        {
            return (string)obj.GetValue(FocusElementProperty);
        }

        public static void SetFocusElement(DependencyObject obj, string value)
        {
            obj.SetValue(FocusElementProperty, value);
        }

        private static void OnClickSelectionChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs e)
        {
            var item = dpo as ListBox;
            if (item != null)
            {
                // Removing before adding keeps exactly one subscription when the property is set
                // more than once.
                item.SelectionChanged -= OnClicked;
                item.SelectionChanged += OnClicked;
            }
        }

        private static void OnFocusElementChanged(System.Windows.DependencyObject dpo, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var btn = dpo as Button;
            if (btn != null)
            {
                // Same remove-then-add step, so repeated sets do not fire the handler twice per
                // click.
                btn.Click -= OnClicked;
                btn.Click += OnClicked;
            }
            else
            {
                // Elements that are neither Button nor ListBox end up with no handler, because the
                // ListBox cast fails there too.
                OnClickSelectionChanged(dpo, e);
            }
        }

        private static void OnClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var frameworkElement = sender as DependencyObject;
                if (frameworkElement == null)
                    return;

                // The TextBox name is read from the sender itself, so the value current at click
                // time is used.
                DependencyObject parent = frameworkElement.FindVisualParent<CODE.Framework.Wpf.Mvvm.View>();
                if (parent == null)
                {
                    parent = frameworkElement.FindVisualParent<Grid>();
                    // Each Grid level is searched in turn, so the nearest enclosing Grid that
                    // holds the named TextBox wins; if none does, the loop ends without focusing
                    // anything.
                    while (parent != null)
                    {
                        var elem = parent.FindChild<TextBox>(GetFocusElement(frameworkElement));
                        if (elem != null)
                        {
                            elem.Focus(true, 100);
                            // Moving the caret to the end of the text lets typing continue after
                            // the existing text.
                            elem.CaretIndex = elem.Text.Length;
                            break;
                        }
                        parent = parent.FindVisualParent<Grid>();
                    }
                }
                else
                {
                    var elem = parent.FindChild<TextBox>(GetFocusElement(frameworkElement));
                    if (elem != null)
                    {
                        elem.Focus(true, 100);
                        elem.CaretIndex = elem.Text.Length;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here keeps a failed lookup or focus from escaping into the click or
                // selection handler.
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex);
            }
        }
    }
}
