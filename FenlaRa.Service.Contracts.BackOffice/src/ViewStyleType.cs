/*
 * View styles that pair buying or shipping with a state, numbered 0 to 4.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum ViewStyleType { BuyingHeld, BuyingClosed, BuyingPaid, ShippingHeld, ShippingClosed }
}
