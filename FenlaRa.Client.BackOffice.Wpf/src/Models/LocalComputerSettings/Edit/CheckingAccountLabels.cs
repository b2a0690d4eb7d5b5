/*
 * Supplies display text for the checking-account settings: each of the five label properties looks
 * up its TextBindingName key through Helper.GetTextOptionsText on every get, and nothing is
 * stored. The class derives from ViewModelLite but raises no change notifications of its own.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    public class CheckingAccountLabels : ViewModelLite
    {
        public string AccountLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CheckingAccount); }
        }
        public string PrintChecksLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrintChecks); }
        }
        public string PrinterLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Printer); }
        }
        public string SavePdfToJpeggerLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SavePdfToJpegger); }
        }
        public string YardLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Yard); }
        }
    }
}
