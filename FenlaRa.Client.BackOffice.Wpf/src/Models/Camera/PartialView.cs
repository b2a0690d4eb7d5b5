using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Camera
{
    /// <summary>
    /// A part of a screen held by a view model, such as the live camera feed.
    /// </summary>
    public class PartialView : UserControl
    {
    }
}
