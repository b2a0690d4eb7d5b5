namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining booking status
    /// </summary>
    public enum BookingStatus
    {
        /// <summary>
        /// Open is 0 and so is the default.
        /// </summary>
        Open,
        Finished,
        Void,
        CreatedAwaitingApproval,
    }
}
