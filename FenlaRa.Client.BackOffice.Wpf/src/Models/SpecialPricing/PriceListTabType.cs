/*
 * Two tabs: General is zero, Maintenance one.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
    public enum PriceListTabType
    {
        General, Maintenance
    }
}
