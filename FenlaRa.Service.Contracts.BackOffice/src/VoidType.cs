namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Numbered from 0 by position, so new targets go at the end.
    /// </summary>
    public enum VoidType { TicketHead, ShipmentHead, Pack, TransferSentHead, Container, ContractHead, Booking, InvoiceHead, Trip, WorkOrder, PurchaseOrder, Adjustment, Excision, LoadActivity, Payable, PayableBatch, PayableCheck, Receipt, ReceiptLine, Unknown }
}
