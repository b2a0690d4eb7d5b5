namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining Distance Types
    /// </summary>
    public enum DistanceType
    {
        /// <summary>
        /// Mi is 0 and so is the default.
        /// </summary>
        Mi,
        Ki,
    }
}
