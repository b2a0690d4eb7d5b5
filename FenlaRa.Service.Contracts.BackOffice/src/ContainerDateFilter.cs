namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining container date filters
    /// </summary>
    public enum ContainerDateFilter
    {
        /// <summary>
        /// None is 0, so the default means no date filter.
        /// </summary>
        None,
        Tag_Renewal_Date,
        Last_Move_Date,
        Inspection_Renewal_Date
    }
}
