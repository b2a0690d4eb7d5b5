namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining EmailListXLink types
    /// </summary>
    public enum EmailListXLinkType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Contract,
        BatchReportEmail,
        Dispatch,
        SalesOrder
    }
}
