namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contract status
    /// </summary>
    public enum ContractStatus
    {
        /// <summary>
        /// Open is 0; append new statuses at the end.
        /// </summary>
        Open,
        Closed,
        Billed,
        Void
    }
}
