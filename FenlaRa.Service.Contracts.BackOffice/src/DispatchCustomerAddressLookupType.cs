namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining dispatch contact lookup types
    /// </summary>
    public enum DispatchCustomerAddressLookupType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        WorkOrder,
        Agreement,
        Container
    }
}
