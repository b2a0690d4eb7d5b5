/*
 * Attached FocusElement property for framework View elements: setting it hooks the view's Loaded
 * event, and on load the descendant with the stored name is found and focused. Other element types
 * ignore the property.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using System;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class SetFocusOnLoad
    {
        public static readonly DependencyProperty FocusElementProperty =
               DependencyProperty.RegisterAttached("FocusElement", typeof(string), typeof(SetFocusOnLoad), new UIPropertyMetadata(string.Empty, OnFocusElementChanged));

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
            var item = dpo as CODE.Framework.Wpf.Mvvm.View;

            if (item != null)
            {
                // Removing before adding keeps a single Loaded subscription when the property is
                // set repeatedly.
                item.Loaded -= OnLoaded;
                item.Loaded += OnLoaded;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var frameworkElement = sender as DependencyObject;
                if (frameworkElement == null)
                    return;

                // The name is read at load time, so the last value set before loading is the one
                // used.
                var element = frameworkElement.FindChildByName(GetFocusElement(frameworkElement));

                // If no descendant has that name, nothing is focused.
                if (element != null)
                {
                    element.Focus(true, 200);
                }
            }
            catch (Exception ex)
            {
                // Any exception during lookup or focus is logged rather than raised from the
                // Loaded handler.
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex);
            }
        }
    }
}
