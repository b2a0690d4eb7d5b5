namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining expected task sites
    /// </summary>
    public enum ExpectedTaskSite
    {
        /// <summary>
        /// Yard is 0 and so is the default.
        /// </summary>
        Yard,
        Customer_Default,
        Any,
        OnHold,
    }
}
