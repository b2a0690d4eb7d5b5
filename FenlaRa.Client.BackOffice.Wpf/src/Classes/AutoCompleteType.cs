/*
 * Names the kinds of lookup an auto-complete can target, from None up to Trip.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Auto complete type
    /// </summary>
    public enum AutoCompleteType
    {
        /// <summary>
        /// None is the first member, so it has the value 0 and is what an unassigned field of this
        /// type holds.
        /// </summary>
        None,
        /// <summary>
        /// Values follow declaration order, so inserting a member shifts the numbers of every later
        /// member, which matters wherever values are stored as integers.
        /// </summary>
        AttachedScales,
        Booking,
        Commodities,
        Customer,
        Container,
        Contract,
        DeliveryVehicle,
        Drawer,
        Inventory,
        Location,
        Message,
        Shipment,
        User,
        Yard,
        Workstation,
        Freight,
        Server,
        BatchReportEmail,
        EmailList,
        ReportTemplate,
        YardLocation,
        Truck,
        DispatchContainer,
        Driver,
        ContainerType,
        TruckType,
        WorkOrder,
        Route,
        CertificateType,
        Certificate,
        CustomerTicket,
        PriceList,
        PurchaseOrder,
        Approval,
        Trip
    }
}
