namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enum containing Fingerprint Scanner Types
    /// </summary>
    public enum FingerprintScannerType
    {
        /// <summary>
        /// IP is 0 and so is the default.
        /// </summary>
        IP,
        USB,
    }
}
