/*
 * Holds one certificate type as shown for a ticket: the type details, whether the customer already
 * has a valid certificate of that type, and which commodities it restricts. Two display values are
 * derived from the commodity list and are announced again whenever that list is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class CertificateTypeTicketDataModel : ViewModel
    {
        public CertificateTypeTicketDataModel()
        {
            CertificateTypeInfo = new CertificateTypeListDataViewModel();
            CustomerHasValidType = false;
            CustomerRelatedCertificate = null;
            RestrictsAllCommodities = false;
            RestrictedCommodities = null;
            PaymentRestriction = string.Empty;
        }

        public string PaymentRestriction { get; set; }

        public bool CustomerHasValidType { get; set; }

        public CertificateListInformation CustomerRelatedCertificate { get; set; }

        public CertificateTypeListDataViewModel CertificateTypeInfo { get; set; }

        public bool RestrictsAllCommodities { get; set; }


        private List<UserDefinedListValueQuickInformation> _restrictedCommodities;
        public List<UserDefinedListValueQuickInformation> RestrictedCommodities 
        {
            get { return _restrictedCommodities; }
            set
            {
                // Only this setter raises change notices for the derived properties, so changing
                // RestrictsAllCommodities alone does not refresh ItemsDisplay.
                _restrictedCommodities = value;
                NotifyChanged("ItemsDisplay");
                NotifyChanged("ViewCommoditiesVisibility");
            }
        }

        public Visibility ViewCommoditiesVisibility
        {
            get
            {
                // Collapsed for a null list or for zero or one commodity, so the view link appears
                // only with two or more.
                return RestrictedCommodities == null || RestrictedCommodities.Count <= 1 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private string _itemsDisplay;
        public string ItemsDisplay
        {
            get
            {
                // Traced cases: flag off with a null list gives empty text, and an empty list
                // gives empty text even with the flag on. With the flag on and any other list the
                // result is All Commodities. Two items give Many Commodities, and one item gives
                // its CodeValue.
                if ((RestrictsAllCommodities == false && RestrictedCommodities == null) ||
                   (RestrictedCommodities != null && RestrictedCommodities.Any() == false))
                {
                    return "";
                }

                if (RestrictsAllCommodities)
                {
                    return "All Commodities";
                }

                if (RestrictedCommodities.Count != 1)
                {
                    return "Many Commodities";
                }

                return RestrictedCommodities.First().CodeValue;
            }
            set { _itemsDisplay = value; }
        }

    }
}
