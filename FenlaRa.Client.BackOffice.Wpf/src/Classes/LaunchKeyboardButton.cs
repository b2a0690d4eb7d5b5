using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Button that requests the on-screen keyboard without taking focus.
    /// </summary>
    public class LaunchKeyboardButton : Button
    {
        public LaunchKeyboardButton()
        {
            Focusable = false;

        }

        protected override void OnClick()
        {
            base.OnClick();
            // Focus stays in the field that had it, so KeyboardEx can still tell which field to
            // edit.
            KeyboardEx.RequestKeyboard();
        }
    }
}
