namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining GL transfer categories
    /// </summary>
    public enum GlTransferCategory
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Bill,
        Payment,
        Invoice,
        Void
    }
}
