/*
 * Holds one shared instance with the list of registered on-screen keyboards and two bindable
 * visibility flags. The static setters turn a bool into Visible or Collapsed on that instance, and
 * NotifyChanged lets bound views update.
 */
using System.Collections.Generic;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Knows the on-screen keyboards and whether the views currently offer the keyboard buttons.
    /// </summary>
    public class KeyboardHelper : ViewModel
    {
        /// <summary>
        /// Created once when the type loads; the private constructor keeps it the only instance.
        /// </summary>
        private static readonly KeyboardHelper Instance = new KeyboardHelper();
        /// <summary>
        /// Both buttons start visible until a caller hides them.
        /// </summary>
        private Visibility _keyboardButtonVisibility = Visibility.Visible;
        private Visibility _popupKeyboardButtonVisibility = Visibility.Visible;

        private KeyboardHelper()
        {
            OnScreenKeyboards = new List<OnScreenKeyboard>();
        }

        public static KeyboardHelper GetInstance()
        {
            return Instance;
        }

        public List<OnScreenKeyboard> OnScreenKeyboards { get; private set; }

        public Visibility KeyboardButtonVisibility
        {
            get { return _keyboardButtonVisibility; }
            set { _keyboardButtonVisibility = value; NotifyChanged("KeyboardButtonVisibility"); }
        }

        public Visibility PopupKeyboardButtonVisibility
        {
            get { return _popupKeyboardButtonVisibility; }
            set { _popupKeyboardButtonVisibility = value; NotifyChanged("PopupKeyboardButtonVisibility"); }
        }

        /// <summary>
        /// Hides each registered keyboard by clearing its KeyboardVisible flag; the keyboards stay
        /// in the list.
        /// </summary>
        public void CloseKeyBoard()
        {
            foreach (var keyboard in OnScreenKeyboards)
                keyboard.KeyboardVisible = false;
        }

        /// <summary>
        /// Goes through the property rather than the field so the change notification fires; false
        /// collapses the button, so it takes no layout space.
        /// </summary>
        public static void IsKeyboardButtonVisible(bool isVisible)
        {
            Instance.KeyboardButtonVisibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public static void IsPopupKeyboardButtonVisible(bool isVisible)
        {
            Instance.PopupKeyboardButtonVisibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
