/*
 * Eight enums in the Shipping namespace, each defaulting to its first member at zero.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public enum InvoiceFilters
    {
        All, Transferred, Untransferred
    }

    public enum ShipCustomerType
    {
        ShipTo, Carrier, ShipFrom
    }

    /// <summary>
    /// Close is 0 and SaveAndNoClose is 3.
    /// </summary>
    public enum ContainerSaveOptions
    {
        Close, Reload, LaunchShipment, SaveAndNoClose
    }

    public enum ContractTabType
    {
        /// <summary>
        /// Nine members, from General at 0 through PrePayments at 8.
        /// </summary>
        General, Materials, Freight, Notes, Position, Shipments, PackLists, Invoices, PrePayments
    }

    public enum ShipmentFilterType
    {
        Booking, Container, Invoice, Shipment
    }
    
    public enum ShipmentFilters
    {
        All, Billed, Unbilled
    }

    public enum TransferTabType
    {
        General, Item
    }

    /// <summary>
    /// Numbers five documents, from PackingList at 0 to SalesOrder at 4.
    /// </summary>
    public enum ShipmentDocument
    {
        PackingList, DeliveryTicket, BillOfLading, SalesInvoice, SalesOrder
    }
}
