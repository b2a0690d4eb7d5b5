/*
 * Carries the header values, log element and target batch that PaymentHelper reads when appending
 * a bill or vendor credit request.
 */
using System;
using System.Xml.Linq;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public class PaymentInformation
    {
        public string Vendor { get; set; }
        public string AccountsPayableAccount { get; set; }
        public string Memo { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime TransactionDate { get; set; }
        public float ExchangeRate { get; set; }
        public XElement Log { get; set; }
        public SDKBatch SdkBatch { get; set; }
    }
}
