/*
 * Supplies two read-only label strings. Each getter calls Helper.GetTextOptionsText with a
 * TextBindingName on every read, so nothing is cached here. ValueLabel reads the
 * BuyTicketValueLabel entry.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Validation
{
    public class GovernmentReportValidationCorrectionLabels
    {
        public string ValueLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.BuyTicketValueLabel);
            }
        }

        public string PrintScaleTicketLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.PrintScaleTicketLabel);
            }
        }
    }
}
