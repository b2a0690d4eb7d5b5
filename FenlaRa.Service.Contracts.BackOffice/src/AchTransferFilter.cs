namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enum of different ways to create Filter
    /// </summary>
    public enum AchTransferFilter
    {
        /// <summary>
        /// Value 0 is the default, set in the transfer log constructor.
        /// </summary>
        Check_Number,
        Date,
    }
}
