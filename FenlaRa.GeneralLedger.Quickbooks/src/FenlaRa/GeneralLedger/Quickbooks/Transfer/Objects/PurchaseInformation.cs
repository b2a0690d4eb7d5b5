/*
 * Carries the header values that TransferPurchases passes to CreateBillBase and
 * CreateVendorCredit, including the XML log element for lookups and the SDK batch that receives
 * the request.
 */
using System;
using System.Xml.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Quickbooks;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public class PurchaseInformation
    {
        public string Vendor { get; set; }
        public string AccountsPayableAccount { get; set; }
        public string Memo { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime TransactionDate { get; set; }
        public float ExchangeRate { get; set; }
        public XElement Log { get; set; }
        public string ClassCodeId { get; set; }
        public SDKBatch SdkBatch { get; set; }
    }
}
