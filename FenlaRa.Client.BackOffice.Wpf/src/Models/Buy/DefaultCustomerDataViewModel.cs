/*
 * Holds the default customer identity together with its pay-to, bill-to and carrier parties. The
 * constructor sets every Guid to Guid.Empty, every string to empty and BillToNumber to zero, so no
 * string property starts null.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class DefaultCustomerDataViewModel : ViewModel
    {
        public DefaultCustomerDataViewModel()
        {
            CustomerId = Guid.Empty;
            CustomerNumber = string.Empty;
            CarrierId = Guid.Empty;
            Company = string.Empty;
            BillToId = Guid.Empty;
            PayToId = Guid.Empty;
            PayToCompany = string.Empty;
            PayToNumber = string.Empty;
            BillToCompany = string.Empty;
            BillToNumber = 0;
            BillToCompany = string.Empty;
            BillToNumber = 0;
            CarrierCompany = string.Empty;
            CarrierNumber = string.Empty;
        }

        public Guid CustomerId { get; set; }
        public string Company { get; set; }
        public Guid PayToId { get; set; }
        public Guid BillToId { get; set; }
        public string PayToCompany { get; set; }
        public string BillToCompany { get; set; }
        public string CustomerNumber { get; set; }
        public string PayToNumber { get; set; }
        /// <summary>
        /// Unlike the other number properties, which are strings, this one is an int with a default
        /// of zero.
        /// </summary>
        public int BillToNumber { get; set; }
        public string CarrierCompany { get; set; }
        public string CarrierNumber { get; set; }
        public Guid CarrierId { get; set; }
    }
}
