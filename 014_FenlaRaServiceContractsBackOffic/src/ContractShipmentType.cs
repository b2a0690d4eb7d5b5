namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contract shipment types
    /// </summary>
    public enum ContractShipmentType
    {
        /// <summary>
        /// Loose is 0 and so is the default.
        /// </summary>
        Loose,
        Packed
    }
}
