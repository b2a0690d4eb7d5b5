namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contract pricing
    /// </summary>
    public enum CommodityPriceType
    {
        /// <summary>
        /// Ordinal values; insertions would shift stored price types.
        /// </summary>
        Commodity_Pricing,
        Price_List,
        Freight_Rate,
        Purchase_Order,
        Quote,
        Import_List,
        Commodity_Master
    }
}
