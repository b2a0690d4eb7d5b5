namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining status of certificate
    /// </summary>
    public enum CertificateStatus
    {
        /// <summary>
        /// Pending is 0 and so is the default for a new certificate.
        /// </summary>
        Pending,
        Active,
        Inactive,
        OnHold,
    }
}
