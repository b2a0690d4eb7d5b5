namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining customer types
    /// </summary>
    public enum CompanyType
    {
        /// <summary>
        /// Carrier is 3 here, matching Carrier in BuyCustomerType.
        /// </summary>
        Buy_From,
        Pay_To,
        Sell_To,
        Carrier
    }
}
