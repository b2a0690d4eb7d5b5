namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining drawer station types
    /// </summary>
    public enum DrawerStationType
    {
        /// <summary>
        /// Till is 0 and so is the default.
        /// </summary>
        Till,
        ATM,
        CDU,
        Vault
    }
}
