namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining certificate types
    /// </summary>
    public enum CertificateApplicationType
    {
        /// <summary>
        /// Only one member, so 0 is always Texas_Compliance.
        /// </summary>
        Texas_Compliance,
        BelmeVex,
        ScrapSale,
        TexasDps = Texas_Compliance,
        TexasDPS = Texas_Compliance,
    }
}
