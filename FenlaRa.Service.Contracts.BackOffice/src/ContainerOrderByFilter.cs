namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining container sort orders
    /// </summary>
    public enum ContainerOrderByFilter
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Container,
        Tag_Renewal_Date,
        Last_Move_Date
    }
}
