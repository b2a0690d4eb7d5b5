namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining GL post purchases by options
    /// </summary>
    public enum GlPostPurchasesBy
    {
        /// <summary>
        /// Value 0 is the default.
        /// </summary>
        General_Ledger_Account_Code,
        Inventory_Item,
        Contract,
        Zero,
    }
}
