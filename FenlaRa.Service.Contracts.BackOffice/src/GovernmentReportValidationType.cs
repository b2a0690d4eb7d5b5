namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining government report validation types
    /// </summary>
    public enum GovernmentReportValidationType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        TicketHead,
        TicketItem,
        Customer,
        FieldRequired,
    }
}
