namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A list of valid container statuses
    /// </summary>
    public enum ContainerStatus
    {
        /// <summary>
        /// Held is 0 and so is the default.
        /// </summary>
        Held,
        Closed,
        Void,
        OffSite,
        OnShipment,
        Placed,
        Shipped,
        Tolled,
        Open,
        Pending,
    }
}
