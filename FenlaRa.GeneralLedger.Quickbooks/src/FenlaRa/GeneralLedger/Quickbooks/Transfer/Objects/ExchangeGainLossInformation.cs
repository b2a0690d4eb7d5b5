/*
 * Adds an exchange gain or loss account name and an amount to the payment information.
 */
namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public class ExchangeGainLossInformation : PaymentInformation
    {
        public string ExchangeGainLossAccount { get; set; }
        public decimal Amount { get; set; }
    }
}
