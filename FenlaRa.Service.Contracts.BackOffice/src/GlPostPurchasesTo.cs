namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining GL post purchases to options
    /// </summary>
    public enum GlPostPurchasesTo
    {
        /// <summary>
        /// Inventory is 0 and so is the default.
        /// </summary>
        Inventory,
        Cost_of_Goods_Sold,
    }
}
