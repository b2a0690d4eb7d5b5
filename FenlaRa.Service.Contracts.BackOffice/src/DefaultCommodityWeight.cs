namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining default commodity weight
    /// </summary>
    public enum DefaultCommodityWeight
    {
        /// <summary>
        /// Weight is 0 and so is the default.
        /// </summary>
        Weight,
        Percent,
        PerItem
    }
}
