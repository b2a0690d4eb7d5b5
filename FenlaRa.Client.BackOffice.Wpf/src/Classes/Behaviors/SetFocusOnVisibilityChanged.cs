/*
 * Attached FocusElement property for any FrameworkElement: setting it hooks IsVisibleChanged, and
 * on every visibility change the descendant with the stored name is found and focused.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using System;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class SetFocusOnVisibilityChanged
    {
        public static readonly DependencyProperty FocusElementProperty =
               DependencyProperty.RegisterAttached("FocusElement", typeof(string), typeof(SetFocusOnVisibilityChanged), new UIPropertyMetadata(string.Empty, OnFocusElementChanged));

        public static string GetFocusElement(DependencyObject obj)
        {
            return (string)obj.GetValue(FocusElementProperty);
        }

        public static void SetFocusElement(DependencyObject obj, string value)
        {
            obj.SetValue(FocusElementProperty, value);
        }

        private static void OnFocusElementChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var item = depObj as FrameworkElement;

            if (item != null)
            {
                // Removing before adding keeps exactly one IsVisibleChanged subscription when the
                // property is set repeatedly.
                item.IsVisibleChanged -= OnIsVisibleChanged;
                item.IsVisibleChanged += OnIsVisibleChanged;
            }
        }

        private static void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            try
            {
                var depObj = sender as DependencyObject;
                if (depObj == null)
                    return;

                // The name comes from the sender at event time, so the current property value is
                // used.
                var element = depObj.FindChildByName(GetFocusElement(depObj));

                if (element != null)
                {
                    // This runs both when the element becomes visible and when it becomes hidden,
                    // since the new visibility value is not checked.
                    element.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged instead of escaping the visibility handler.
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex);
            }
        }
    }
}
