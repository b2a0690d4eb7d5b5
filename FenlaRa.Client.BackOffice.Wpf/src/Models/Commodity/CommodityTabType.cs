/*
 * Seven commodity tabs, from General at zero to Image at six.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    public enum CommodityTabType
    {
        General, InventoryUpdating, GovernmentReporting, MenuButton, Loyalty, Price, Image
    }
}
