/*
 * Three enums in the Buy namespace; each first member, such as FourInchWide, is the zero default.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public enum TicketReceiptFormat
    {
        FourInchWide, TwoInchWide
    }
    public enum TicketTabType
    {
        General, LineItem, Details, Delivery
    }
    public enum BuyMenuUpdateType
    {
        PurchaseOrder, PriceList
    }
}
