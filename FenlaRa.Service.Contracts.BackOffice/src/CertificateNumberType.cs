namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining Certificate Number Crieteria
    /// </summary>
    public enum CertificateNumberType
    {
        /// <summary>
        /// Ordinal values; append new criteria at the end.
        /// </summary>
        Customer_Number,
        Drivers_License,
        Auto_Generate,
    }
}
