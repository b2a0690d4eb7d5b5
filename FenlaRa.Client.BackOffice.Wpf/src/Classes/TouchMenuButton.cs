/*
 * A Button with a sub-items flag, a visibility derived from that flag, and a separate command run
 * on double click. TouchActionPanel binds HasSubItems from each TouchViewAction, and the change
 * callback keeps SubItemVisibility in step.
 */
using System.Windows;
using System.Windows.Controls;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class TouchMenuButton : Button
    {

        public static readonly DependencyProperty HasSubItemsProperty =
        DependencyProperty.Register("HasSubItems", typeof(bool), typeof(TouchMenuButton),
                                    new UIPropertyMetadata(false, OnPropertyChangedCallback));

        /// <summary>
        /// The default Collapsed matches HasSubItems' default of false, so the two agree before any
        /// change.
        /// </summary>
        public static readonly DependencyProperty SubItemVisibilityProperty =
           DependencyProperty.Register("SubItemVisibility", typeof(Visibility), typeof(TouchMenuButton),
                                       new UIPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty DoubleClickCommandProperty =
           DependencyProperty.Register("DoubleClickCommand", typeof(IViewAction), typeof(TouchMenuButton),
                                       new UIPropertyMetadata(null));

        public TouchMenuButton()
            :base()
        {
            // This double-click handler works alongside the button's normal click handling. It
            // passes a null parameter and runs only when a command is set and CanExecute(null) is
            // true.
            MouseDoubleClick += (s, e) =>
            {
                if (DoubleClickCommand == null) return;
                if (DoubleClickCommand.CanExecute(null))
                    DoubleClickCommand.Execute(null);
            };
        }

        public bool HasSubItems
        {
            get
            {
                return (bool)GetValue(HasSubItemsProperty);
            }
            set
            {
                SetValue(HasSubItemsProperty, value);
            }
        }
        /// <summary>
        /// Runs only when HasSubItems actually changes, and reads the new value back from the
        /// property to pick Visible or Collapsed.
        /// </summary>
        private static void OnPropertyChangedCallback(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            var t = o as TouchMenuButton;
            if (t == null) return;
            t.SubItemVisibility = t.HasSubItems ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// A value set here directly is overwritten the next time HasSubItems changes.
        /// </summary>
        public Visibility SubItemVisibility
        {
            get
            {
                return (Visibility)GetValue(SubItemVisibilityProperty);
            }
            set
            {
                SetValue(SubItemVisibilityProperty, value);
            }
        }

        public IViewAction DoubleClickCommand
        {
            get { return (IViewAction) GetValue(DoubleClickCommandProperty); }
            set { SetValue(DoubleClickCommandProperty, value); }
        }
    }
}
