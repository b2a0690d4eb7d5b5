namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining adjustment types
    /// </summary>
    public enum AdjustmentType
    {
        /// <summary>
        /// Ordinal order matters for stored values; append rather than insert.
        /// </summary>
        BeginningMonth,
        PreviousMonth,
        TicketTransaction,
        Adjustment,
        Shipment,
        Pack,
        Movement,
        Transfer,
        Correction,
        Invalid,
    }
}
