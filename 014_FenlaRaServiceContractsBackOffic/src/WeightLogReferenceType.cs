namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// TicketItem (1) is the only item-level target. The rest are header, pack or container
    /// records.
    /// </summary>
    public enum WeightLogReferenceType { TicketHead, TicketItem, ShipmentHead, Pack, TransferSentHead, TransferReceivedHead, Container, ContractShipmentItems, NotSet, TransferSentItem, YardMovementMaterial, LineItem = TicketItem, Shipment = ShipmentHead, Ticket = TicketHead, TicketLineItems = TicketItem, TransferReceived = TransferReceivedHead }
}
