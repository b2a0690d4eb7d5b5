/*
 * Actions a touch view can take. NoAction is 0, which is what an unset field holds, and Value is
 * 20.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
     public enum TouchViewActionBehavior { NoAction, SelectItem, GoToMenu, LaunchView, AddCommodity, AddInventory, Blank, Choice, CommodityItem, ExecuteScript, GetInventory, GoToCommodity, HasSubItems, Inventory, InventoryLookup, Item, LoadCommodity, LoadMenu, MenuBehavior, TouchMenu, Value }
}
