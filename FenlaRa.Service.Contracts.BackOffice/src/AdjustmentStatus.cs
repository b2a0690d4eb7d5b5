namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining adjustment status
    /// </summary>
    public enum AdjustmentStatus
    {
        /// <summary>
        /// No Open member, so value 0 is Closed.
        /// </summary>
        Closed,
        Void,
        Invalid,
    }
}
