/*
 * Implements one key of a touch keyboard: a non-focusable button whose click edits whichever text
 * box or password box KeyboardEx reports as current and focused. A click first offers the key to
 * the optional KeyPressHandler, which can mark it handled to stop default processing. Otherwise
 * the Key string selects an action: caret moves, backspace, clear, Enter, Caps switching the
 * KeyboardEx layout, or inserting the key text. Text boxes are edited at the caret and replace any
 * selection. Password boxes are edited only at the end, with the caret placed through reflection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using WindowsInput;
using WindowsInput.Native;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class OnScreenKeyboardButton : Button
    {
        #region Public Events

        /// <summary>
        /// A public delegate field rather than an event. When set, it runs before the built-in
        /// editing, and setting IsHandled to true in the args skips all of that editing.
        /// </summary>
        public EventHandler<KeyboardArgs> KeyPressHandler;

        #endregion Public Events

        #region Public Constructors

        public OnScreenKeyboardButton()
        {
            // Keeps keyboard focus on the target box; the IsFocused checks in OnClick would fail
            // if the button took focus when clicked.
            Focusable = false;
        }

        #endregion Public Constructors

        #region Dependency Properties

        /// <summary>
        /// Defaults to an empty string; KeyChanged uses new values to fill in Content.
        /// </summary>
        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register("Key", typeof(string), typeof(OnScreenKeyboardButton),
                new UIPropertyMetadata(string.Empty, KeyChanged));

        #endregion Dependency Properties

        #region Private Methods

        /// <summary>
        /// Uses the key text as the caption only when Content is null or renders as empty, so an
        /// explicit non-empty caption is kept.
        /// </summary>
        private static void KeyChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var onScreenKeyboardButton = dependencyObject as OnScreenKeyboardButton;
            if (onScreenKeyboardButton == null) return;

            if ((onScreenKeyboardButton.Content == null) ||
                (string.IsNullOrEmpty(onScreenKeyboardButton.Content.ToString())))
            {
                onScreenKeyboardButton.Content = dependencyPropertyChangedEventArgs.NewValue.ToString();
            }
        }

        /// <summary>
        /// PasswordBox has no public caret API, so its non-public instance Select(start, length) is
        /// invoked by reflection. A length of 0 places a bare caret at start.
        /// </summary>
        private void SetSelection(System.Windows.Controls.PasswordBox passwordBox, int start, int length)
        {
            passwordBox.GetType().GetMethod("Select",
               System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(passwordBox, new object[] { start, length });
        }

        #endregion Private Methods

        #region Public Properties

        public string Key
        {
            get { return (string)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        /// <summary>
        /// The layout this key belongs to; Caps reads it to decide which layout to switch to.
        /// </summary>
        public KeyboardType Type { get; set; }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The text box branch and the password box branch are tested independently; each requires
        /// its box to be current in KeyboardEx and focused.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();

            if (KeyPressHandler != null)
            {
                // A handler that returns with IsHandled still false lets default processing
                // continue.
                var KeyboardArgs = new KeyboardArgs { Value = Key, IsHandled = false };
                KeyPressHandler(this, KeyboardArgs);
                if (KeyboardArgs.IsHandled) return;
            }

            // Check for textbox input first
            if (KeyboardEx.CurrentTextBox != null && KeyboardEx.CurrentTextBox.IsFocused == true)
            {
                string sTemp;
                int iLen = KeyboardEx.CurrentTextBox.Text.Length;
                int iSelStart = KeyboardEx.CurrentTextBox.SelectionStart;
                string originalText = KeyboardEx.CurrentTextBox.Text;
                // Text before and after the selection is captured once, and the editing cases
                // rebuild Text from it, which replaces any selection. For Text "abcd" with
                // SelectionStart 1 and SelectionLength 2, startText is "a" and endText is "d".
                string startText = originalText.Substring(0, KeyboardEx.CurrentTextBox.SelectionStart);
                string endText = originalText.Substring(KeyboardEx.CurrentTextBox.SelectionStart + KeyboardEx.CurrentTextBox.SelectionLength);
                switch (Key)
                {
                    // Toggles only between Standard and LowercaseStandard; any other Type leaves
                    // the layout unchanged.
                    case "Caps":
                        if (Type == KeyboardType.LowercaseStandard)
                        {
                            KeyboardEx.SetKeyboardType(KeyboardType.Standard);
                        }
                        else if (Type == KeyboardType.Standard)
                        {
                            KeyboardEx.SetKeyboardType(KeyboardType.LowercaseStandard);
                        }
                        break;

                    case "Space":
                        // startText is exactly iSelStart characters long, so the space goes at its
                        // end. In the earlier example the result is "a d" with the caret at 2.
                        sTemp = startText.Insert(iSelStart, " ") + endText;
                        KeyboardEx.CurrentTextBox.Text = sTemp;
                        KeyboardEx.CurrentTextBox.SelectionStart = iSelStart + 1;
                        break;

                    case "<-":
                        // Without a selection nothing is deleted when the caret is at the start;
                        // with a selection, only the selection is removed.
                        if (KeyboardEx.CurrentTextBox.SelectionLength > 0)
                        {
                            KeyboardEx.CurrentTextBox.Text = startText + endText;
                            KeyboardEx.CurrentTextBox.SelectionStart = iSelStart;
                        }
                        else if (startText.Length > 0)
                        {
                            // For "abcd" with the caret at 2 and no selection, startText "ab"
                            // loses its last character, giving "acd" with the caret at 1.
                            string newText = startText.Remove(startText.Length - 1) +  endText;
                            KeyboardEx.CurrentTextBox.Text = newText;
                            KeyboardEx.CurrentTextBox.SelectionStart = iSelStart - 1;
                        }
                        break;

                    case "clear":
                        KeyboardEx.CurrentTextBox.Text = string.Empty;
                        KeyboardEx.CurrentTextBox.SelectionStart = 0;
                        break;

                    case "<<":
                        // At the start of the text the caret stays where it is.
                        if (startText.Length > 0)
                        {
                            KeyboardEx.CurrentTextBox.SelectionStart = iSelStart - 1;
                        }
                        break;

                    case ">>":
                        if ((startText.Length <= iLen))
                        {
                            KeyboardEx.CurrentTextBox.SelectionStart = iSelStart + 1;
                        }
                        break;
                    case "Enter":
                        // Sends a Return key-down through the WindowsInput simulator to the
                        // focused element instead of editing Text.
                        var sim = new InputSimulator();
                        sim.Keyboard.KeyDown(VirtualKeyCode.RETURN);
                        break;

                    default:
                        //Insert the key text at the caret, replacing any selection.
                        sTemp = startText + Key + endText;
                        // With "abcd", the caret at 1 and a selection of 2, key "x" gives "axd".
                        // The caret advances by one character whatever the key length.
                        KeyboardEx.CurrentTextBox.Text = sTemp;
                        KeyboardEx.CurrentTextBox.SelectionStart = iSelStart + 1;
                        break;
                }
            }

            //Then check for passwordbox input
            if (KeyboardEx.CurrentPasswordBox != null && KeyboardEx.CurrentPasswordBox.IsFocused == true)
            {
                string sTemp;
                // Password edits ignore the caret: characters are appended and removed only at the
                // end, and the caret keys do nothing.
                int iLen = KeyboardEx.CurrentPasswordBox.Password.Length;
                string originalText = KeyboardEx.CurrentPasswordBox.Password;
                switch (Key)
                {
                    case "<<":
                        break;

                    case ">>":
                        break;

                    case "Caps":
                        if (Type == KeyboardType.LowercaseStandard)
                        {
                            KeyboardEx.SetKeyboardType(KeyboardType.Standard);
                        }
                        else if (Type == KeyboardType.Standard)
                        {
                            KeyboardEx.SetKeyboardType(KeyboardType.LowercaseStandard);
                        }
                        break;

                    case "<-":
                        if (iLen > 0)
                        {
                            // For a password of length 4, the last character is dropped and the
                            // caret is set to 3, the new end.
                            sTemp = originalText.Remove(iLen - 1);
                            KeyboardEx.CurrentPasswordBox.Password = sTemp;
                            SetSelection(KeyboardEx.CurrentPasswordBox, iLen -1, 0);
                        }
                        break;

                    case "clear":
                        KeyboardEx.CurrentPasswordBox.Password = string.Empty;
                        break;

                    default:
                        //Append the key text to the password.
                        sTemp = originalText + Key;
                        KeyboardEx.CurrentPasswordBox.Password = sTemp;
                        // Places the caret at iLen + 1, which is the new end when Key is one
                        // character long.
                        SetSelection(KeyboardEx.CurrentPasswordBox, iLen+1, 0);
                        break;
                }
            }
        }

        #endregion Protected Methods
    }
}
