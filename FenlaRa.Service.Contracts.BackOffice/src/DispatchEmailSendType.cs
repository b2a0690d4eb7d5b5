namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining dispatch email types
    /// </summary>
    public enum DispatchEmailSendType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Work_Order,
        Task,
        Trip,
    }
}
