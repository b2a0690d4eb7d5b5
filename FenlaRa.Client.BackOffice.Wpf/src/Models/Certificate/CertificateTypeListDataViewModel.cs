/*
 * Holds one certificate type as a row in a list view, and supplies the five standard display texts
 * (Text1 to Text5) from its own fields. The constructor sets the strings to empty, the flags to
 * false and two of the nullable numbers to null. Setting CommoditiesDetail also fills Commodity
 * with localized text, which Text4 then shows.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class CertificateTypeListDataViewModel : StandardViewModel
    {
        public CertificateTypeListDataViewModel()
        {
            // DefaultNumberType and ApplicationType are not set here, so they keep their default
            // of null.
            Id = Guid.Empty;
            Code = string.Empty;
            Description = string.Empty;
            TimeToExpiration = null;
            ExpirationDateType = null;
            IsOneTimeUse = false;
            IsProvidedByCustomer = false;
            ApplyAllCommodities = false;
            Yard = string.Empty;
            SaveToCustCerts = false;
            AutoGenerateCertificate = false;
            IsDisabled = false;
        }

        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int? TimeToExpiration { get; set; }
        public int? ExpirationDateType { get; set; }
        public bool IsOneTimeUse { get; set; }
        public bool IsProvidedByCustomer { get; set; }
        public bool ApplyAllCommodities { get; set; }
        public string Yard { get; set; }
        public int? DefaultNumberType { get; set; }
        public bool SaveToCustCerts { get; set; }
        public int? ApplicationType { get; set; }
        public bool AutoGenerateCertificate { get; set; }

        private CertificateTypeCommodities _commoditiesDetail;
        public CertificateTypeCommodities CommoditiesDetail
        {
            get { return _commoditiesDetail; }
            // The commodity enum and its display text change together, so a row filled through
            // this setter always has a Commodity to show.
            set
            {
                _commoditiesDetail = value;
                // Only WastePaper, Metal and All are handled; any other value leaves Commodity at
                // its previous value, which is null for a new row.
                switch (_commoditiesDetail)
                {
                    case CertificateTypeCommodities.WastePaper:
                        Commodity = Helper.GetTextOptionsText(TextBindingName.WastePaper);
                        break;
                    case CertificateTypeCommodities.Metal:
                        Commodity = Helper.GetTextOptionsText(TextBindingName.Metal);
                        break;
                    case CertificateTypeCommodities.All:
                        Commodity = Helper.GetTextOptionsText(TextBindingName.AllCommodities);
                        break;
                }
            }
        }

        /// <summary>
        /// Filled by the CommoditiesDetail setter, or directly by any caller, and shown as Text4.
        /// </summary>
        public string Commodity { get; set; }

        public bool IsDisabled { get; set; }

        public bool? CustomerHasValidType { get; set; }
        public CertificateInformation CustomerRelatedCertificate { get; set; }

        /// <summary>
        /// Starts as an empty collection, so a new row has non-null Parameters unless the setter is
        /// given null.
        /// </summary>
        private ObservableCollection<ReportParameterViewModel> _parameters = new ObservableCollection<ReportParameterViewModel>();
        public ObservableCollection<ReportParameterViewModel> Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
            }
        }

        /// <summary>
        /// Text1 to Text4 map the code, description, yard and commodity text to the list slots the
        /// base view model defines.
        /// </summary>
        public override string Text1
        {
            get { return Code; }
        }

        public override string Text2
        {
            get { return Description; }
        }

        public override string Text3
        {
            get { return Yard; }
        }

        public override string Text4
        {
            get { return Commodity; }
        }

        public override string Text5
        {
            // Localized label plus a Y/N flag; for example, IsOneTimeUse true gives the OneTimeUse
            // text followed by ": Y".
            get { return Helper.GetTextOptionsText(TextBindingName.OneTimeUse) + ": " + (IsOneTimeUse ? "Y" : "N"); }
        }
    }
}
