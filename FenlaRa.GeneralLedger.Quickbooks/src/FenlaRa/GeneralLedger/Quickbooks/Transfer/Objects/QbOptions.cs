/*
 * Holds the global switch that adds exchange rates to bill and vendor credit headers.
 */
namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public static class QbOptions
    {
        public static bool IsMultiCurrency { get; set; } 
    }
}
