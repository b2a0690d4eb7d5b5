namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining commodity sorts
    /// </summary>
    public enum CommoditySort
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Commodity_Code,
        Commodity_Description
    }
}
