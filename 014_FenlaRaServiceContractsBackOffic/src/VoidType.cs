namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Numbered 0 to 10 by position, so new targets go at the end.
    /// </summary>
    public enum VoidType { TicketHead, ShipmentHead, Pack, TransferSentHead, Container, ContractHead, Booking, InvoiceHead, Trip, WorkOrder, PurchaseOrder }
}
