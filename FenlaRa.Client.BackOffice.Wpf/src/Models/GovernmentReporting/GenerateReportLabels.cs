/*
 * Supplies the display labels for the government-reporting and PosiPay views, each read through
 * Helper.GetTextOptionsText by its TextBindingName key.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    public class GenerateReportLabels
    {
        public string GovernmentReportingLabel
        {
            // Not cached: the text is looked up again on every get.
            get { return Helper.GetTextOptionsText(TextBindingName.VIEWTITLEGOVERNMENTREPORTING); }
        }

        public string PosiPayReportingLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.VIEWTITLEPOSIPAY); }
        }
    }
}
