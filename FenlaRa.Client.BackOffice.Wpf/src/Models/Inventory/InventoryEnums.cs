/*
 * Five inventory enums: tabs, pack process stages, and three filter choices whose members carry
 * underscores, such as Yard_Name.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public enum InventoryTabType
    {
        General, Shipping, GeneralLedger, MenuButton, RelatedItems, Price
    }
    
    public enum PackProcessStatus
    {
        /// <summary>
        /// Values run in declared order from Beginning at 0 to Available at 5.
        /// </summary>
        Beginning, Purchased, Processed, Shipped, Transferred, Available
    }

    public enum InventoryAvailableFilter
    {
        Inventory_Description, Tag
    }

    public enum InventoryAvailableSearchFilter
    {
        Yard_Name, Code, Print_Description
    }

   
    public enum PacksDetailsAvailableSearchFilter
    {
        Tag_Number, Print_Description, Pack_Type
    }
}
