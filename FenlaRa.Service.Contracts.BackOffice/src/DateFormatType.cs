namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining Date Format Types
    /// </summary>
    public enum DateFormatType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Days,
        Weeks,
        Months,
        Years,
    }
}
