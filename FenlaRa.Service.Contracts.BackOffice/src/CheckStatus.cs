namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining check status
    /// </summary>
    public enum CheckStatus
    {
        /// <summary>
        /// Open is 0 and so is the default.
        /// </summary>
        Open,
        Paid,
        Void,
    }
}
