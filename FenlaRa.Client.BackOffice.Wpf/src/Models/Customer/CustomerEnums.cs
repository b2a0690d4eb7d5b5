/*
 * Groups three customer enums: tab choices, dispatch lookup filters and purchase order roles. Each
 * defaults to its first member at zero.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public enum CustomerTabType
    {
        General, Buy, Sell, Notes, Addresses, Contacts, Vehicles
    }

    public enum DispatchCustomerLookupFilter
    {
        Address, WorkOrder, Agreement, WorkOrderAdd, WorkOrderLookup, WorkOrderLookupForTrip, HoursAndMapDirections
    }

    public enum PurchaseOrderCustomerType
    {
        Customer, Carrier, SellTo
    }
}
