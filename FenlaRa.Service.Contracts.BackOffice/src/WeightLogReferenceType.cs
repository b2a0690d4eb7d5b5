/*
 * Lists the kinds of record that a weight log entry can refer to.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// NotSet is 8, so the default value 0 reads as TicketHead.
    /// </summary>
    public enum WeightLogReferenceType { TicketHead, TicketItem, ShipmentHead, Pack, TransferSentHead, TransferReceivedHead, Container, ContractShipmentItems, NotSet, TransferSentItem, YardMovementMaterial }
}
