namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining drawer status types
    /// </summary>
    public enum DrawerStatusType
    {
        /// <summary>
        /// Open is 0 and so is the default.
        /// </summary>
        Open,
        Close
    }
}
