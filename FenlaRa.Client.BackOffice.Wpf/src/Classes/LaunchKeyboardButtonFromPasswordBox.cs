using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Button that requests the on-screen keyboard without taking focus.
    /// </summary>
    public class LaunchKeyboardButtonFromPasswordBox : Button
    {
        public LaunchKeyboardButtonFromPasswordBox()
        {
            Focusable = false;

        }

        protected override void OnClick()
        {
            base.OnClick();
            // Non-focusable for the same reason as LaunchKeyboardButton, so the password box keeps
            // focus.
            KeyboardEx.RequestKeyboard();
        }
    }
}
