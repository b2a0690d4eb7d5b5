using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Views.Admin
{
    /// <summary>
    /// Tile shown on the admin home screen's action; it has no XAML layout of its own.
    /// </summary>
    public class UsersTile : UserControl
    {
    }
}
