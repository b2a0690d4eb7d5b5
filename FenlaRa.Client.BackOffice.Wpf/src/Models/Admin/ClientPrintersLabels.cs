/*
 * Supplies the printers view title as localized text looked up by a text-binding key instead of a
 * fixed string.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    public class ClientPrintersLabels : ViewModelLite
    {
        public string Title
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ViewPrinters);
            }
        }        
    }
}
