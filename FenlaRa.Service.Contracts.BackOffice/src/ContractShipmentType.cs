/*
 * Names the shipment kinds a contract can use as an enum numbered from 0 in declared order, so
 * Loose is the default.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contract shipment types
    /// </summary>
    public enum ContractShipmentType
    {
        Loose,
        Packed,
        ByWeight,
        Container,
        Containerized,
        Contract,
        Customer,
        Default,
        Destination,
        Direct,
        DomesticTruckBolCopy,
        Export,
        FreightTransfer,
        Inbound,
        Item,
        LessThanTruckload,
        /// <summary>
        /// None sits at 16, not 0, so an unset field reads as Loose rather than None.
        /// </summary>
        None,
        Origin,
        PackList,
        PackListTruck,
        Purchase,
        Scale,
        Scrap,
        Sell,
        Shipment,
        Standard,
        StockItems,
        Truck,
        Truckload,
        Wood
    }
}
