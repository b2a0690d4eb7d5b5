namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A list of valid container statuses
    /// </summary>
    public enum DispatchContainerStatus
    {
        /// <summary>
        /// Available is 0 and so is the default.
        /// </summary>
        Available,
        Deployed,
        Void,
        Active,
        InRepair
    }
}
