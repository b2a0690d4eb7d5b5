/*
 * Supplies the caption strings for the certificate type screen, each property looking up one
 * TextBindingName through Helper.GetTextOptionsText. The lookup runs again on every get, and
 * nothing is cached or raised as a change.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    /// <summary>
    /// Holds no state; a binding shows whatever text the lookup returns when the binding reads the
    /// property.
    /// </summary>
    public class CertificateTypeLabels
    {
        
        public string ActiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Active); }
        }

        public string InactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Inactive); }
        }

        public string CodeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Code); }
        }

        public string DescriptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        public string CustomerProvidedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CustomerProvided); }
        }
        
        public string YardGeneratedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.YardGenerated); }
        }
        public string ApplicationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Application); }
        }

        public string DefaultNumberDisplay
        {
            // Unlike the other captions, the looked-up text is followed by " # ", so a text X is
            // shown as "X # ".
            get { return Helper.GetTextOptionsText(TextBindingName.DefaultNumber) + " # "; }
        }
        
        public string TimeToExpirationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TimeToExpiration); }
        }
        
        public string IsOneTimeUseDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsOneTimeUse); }
        }
      
        public string CommoditiesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Commodities); }
        }
        public string AllCommoditiesDisplay
        {
            // Looks up the same TextBindingName that CommodityDisplay in
            // CertificateTypeDataViewModel shows when ApplyAllCommodities is true.
            get { return Helper.GetTextOptionsText(TextBindingName.AllCommodities); }
        }
        
        public string JpeggerTableDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.JpeggerTable); }
        }
        
        public string SaveToCustCertsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SaveToCustCerts); }
        }
        
        public string SaveToImagesOnTicketCloseDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SaveToImagesOnTicketClose); }
        }

        /// <summary>
        /// The caption for the check list of pay enforce types built by LoadParameters.
        /// </summary>
        public string RequiredForDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RequiredFor); }
        }
       
        public string ActionsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Actions); }
        }

        public string ReportDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Report); }
        }

        /// <summary>
        /// The caption for the choice between the IsProvidedByCustomer and IsYardGenerated flags of
        /// the data view model.
        /// </summary>
        public string CertificateSourceDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CertificateSource); }
        }

        public string CertificateDurationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CertificateDuration); }
        }

        public string AutoGenerateCertificateDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AutoGenerateCertificate); }
        }
    }
}
