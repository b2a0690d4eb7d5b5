namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining certificate types
    /// </summary>
    public enum CertificateApplicationType
    {
        /// <summary>
        /// Texas_Compliance is 0 and so is the default.
        /// </summary>
        Texas_Compliance,
        BelmeVex,
        ScrapSale,
    }
}
