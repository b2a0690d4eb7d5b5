namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining buy customer types
    /// </summary>
    public enum BuyCustomerType
    {
        /// <summary>
        /// Values are 0 and 1; Carrier is fixed at 3, and 2 is skipped.
        /// </summary>
        Buy_From,
        Pay_To,
        Carrier = 3
    }
}
