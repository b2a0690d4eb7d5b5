/*
 * Gathers what a general ledger invoice transfer needs: invoice id, number, date and PO, the
 * customer, shipment head ids and item lines, currency codes and factor, a tax code with a list of
 * tax amounts, the invoice type, the receivables account, an adjustment, a contract number and a
 * mill-weights flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GeneralLedgerInvoiceInformation
    {
        public GeneralLedgerInvoiceInformation()
        {
            this.Id = Guid.Empty;
            this.InvoiceNumber = 0;
            this.PONumber = string.Empty;
            // InvoiceDate defaults to DateHelper.Now() at construction, while Id stays Guid.Empty
            // until assigned.
            this.InvoiceDate = DateHelper.Now();
            // The collections and the nested CustomerListInformation are created here, so callers
            // can fill them without null checks. ShipmentHeadIds and TaxAmountList are exposed as
            // IEnumerable, so adding items needs a new sequence or a cast back to List.
            this.ShipmentHeadIds = new List<Guid>();
            this.CustomerInformation = new CustomerListInformation();
            this.ShipmentItemInformationList = new List<InvoiceShipmentItemInformation>();
            this.TaxCode = string.Empty;
            this.TaxAmountList = new List<decimal>();
            this.CurrencyId = Guid.Empty;
            this.AccountsReceivableAccount = string.Empty;
            this.IsMillWeights = false;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public long InvoiceNumber { get; set; }

        [DataMember(IsRequired=true)]
        public string PONumber { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime InvoiceDate { get; set; }

        [DataMember(IsRequired=true)]
        public decimal InvoiceTaxAmount { get; set; }

        [DataMember(IsRequired=true)]
        public IEnumerable<Guid> ShipmentHeadIds { get; set; } 

        [DataMember(IsRequired=true)]
        public CustomerListInformation CustomerInformation { get; set; } 

        [DataMember(IsRequired=true)]
        public List<InvoiceShipmentItemInformation> ShipmentItemInformationList { get; set; } 

        /// <summary>
        /// CurrencyCode, DefaultCurrencyCode and ContractNumber are not set in the constructor and
        /// start as null. CurrencyFactor, InvoiceTaxAmount and AdjustmentAmount start at 0, and
        /// InvoiceType starts at its enum default.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired=true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired=true)]
        public string DefaultCurrencyCode { get; set; }

        [DataMember(IsRequired=true)]
        public decimal CurrencyFactor { get; set; }

        [DataMember(IsRequired=true)]
        public string TaxCode { get; set; }

        [DataMember(IsRequired=true)]
        public IEnumerable<decimal> TaxAmountList { get; set; }

        [DataMember(IsRequired=true)]
        public InvoiceType InvoiceType { get; set; }

        [DataMember(IsRequired=true)]
        public string AccountsReceivableAccount { get; set; }

        [DataMember(IsRequired=true)]
        public decimal AdjustmentAmount {get;set;}

        [DataMember(IsRequired=true)]
        public string ContractNumber {get;set;}

        [DataMember(IsRequired=true)]
        public bool IsMillWeights { get; set; }
    }
}
