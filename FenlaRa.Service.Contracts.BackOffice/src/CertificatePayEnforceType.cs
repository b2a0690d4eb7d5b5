namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enum indicating if certificate is a Purchase, Cash, EZ Cash or Check
    /// </summary>
    public enum CertificatePayEnforceType
    {
        /// <summary>
        /// Ordinal values; append to keep stored values.
        /// </summary>
        Purchase,
        Cash,
        EZCash,
        Check,
    }
}
