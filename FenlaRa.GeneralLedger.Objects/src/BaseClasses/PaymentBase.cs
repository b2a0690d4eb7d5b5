using System.Collections;

namespace FenlaRa.GeneralLedger.Objects.BaseClasses
{
    /// <summary>
    /// A payment to a vendor in one currency at one conversion factor.
    /// </summary>
    public class PaymentBase : GeneralLedgerObjectBase
    {
        public string DefaultVendor { get; set; }

        public string CurrencyCode { get; set; }

        public decimal ConversionFactorAtPayment { get; set; }

        public decimal ExchangeGainOrLoss { get; set; }

        /// <summary>
        /// The accounts payable line items the payment covers, as the back office sends them.
        /// </summary>
        public IList AccountPayableLineItems { get; set; }
    }
}
