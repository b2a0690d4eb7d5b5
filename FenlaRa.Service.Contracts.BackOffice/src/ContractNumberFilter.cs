namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contract number filter types
    /// </summary>
    public enum ContractNumberFilter
    {
        /// <summary>
        /// None is 0, meaning no number filter.
        /// </summary>
        None,
        Contract,
        Invoice,
        Shipment,
        Packing_List,
        Inventory_Tag,
    }
}
