namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    /* VIEWMODEL INTERFACE FOR PAGES WITH KEYBOARD CONTROL */
    public interface IHaveKeyboardControl
    {
        /// <summary>
        /// Pages implementing this expose whether the on-screen keyboard button is shown, and the
        /// setter lets the host toggle it.
        /// </summary>
        bool IsKeyboardButtonVisible { get; set; }
    }
}
