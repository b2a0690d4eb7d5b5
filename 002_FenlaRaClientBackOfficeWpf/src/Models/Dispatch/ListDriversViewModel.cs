using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the driver list; the first commit holds no view for it.
    /// </summary>
    public class ListDriversViewModel : ViewModel
    {
    }
}
