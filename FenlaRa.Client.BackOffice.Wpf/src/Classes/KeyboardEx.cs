using System;
using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Tracks the text or password box that last took keyboard focus, which the on-screen keyboard
    /// types into, and carries the keyboard requests and type changes to the keyboards.
    /// </summary>
    public static class KeyboardEx
    {
        static KeyboardEx()
        {
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler((s, e) => CurrentTextBox = (TextBox)s));
            EventManager.RegisterClassHandler(typeof(PasswordBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler((s, e) => CurrentPasswordBox = (PasswordBox)s));
        }

        public static event EventHandler KeyboardRequested;
        public static event EventHandler KeyboardTypeChanged;

        public static TextBox CurrentTextBox { get; private set; }
        public static PasswordBox CurrentPasswordBox { get; private set; }
        public static KeyboardType CurrentlyRequestedKeyboardType { get; private set; }

        public static void RequestKeyboard()
        {
            if (KeyboardRequested != null) KeyboardRequested(null, EventArgs.Empty);
        }

        public static void SetKeyboardType(KeyboardType keyboardType)
        {
            CurrentlyRequestedKeyboardType = keyboardType;
            if (KeyboardTypeChanged != null) KeyboardTypeChanged(null, EventArgs.Empty);
        }
    }
}
