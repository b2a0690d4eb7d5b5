/*
 * Contract adding a settable IsCancel flag.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public interface IViewModelExtended
    {
        bool IsCancel { get; set; }
    }
}
