namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the dispatch container list: the single-select container lookup (add, edit,
    /// filters and search) opened as a page; its view binds the lookup's members.
    /// </summary>
    public class ListDispatchContainerViewModel : LookupDispatchContainerViewModel
    {
        public ListDispatchContainerViewModel() : base(false, null, null)
        {
        }
    }
}
