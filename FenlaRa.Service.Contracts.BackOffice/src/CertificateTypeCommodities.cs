namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining certificate type commodities
    /// </summary>
    public enum CertificateTypeCommodities
    {
        /// <summary>
        /// Many is 2 and All is 3, by implicit increment after Single.
        /// </summary>
        None = 0,
        Single = 1,
        Many,
        All,
        Metal,
        WastePaper
    }
}
