namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining user Deduction Types
    /// </summary>
    public enum DeductionType
    {
        /// <summary>
        /// Weight is 0 and so is the default.
        /// </summary>
        Weight,
        Dollar,
        Percent,
    }
}
