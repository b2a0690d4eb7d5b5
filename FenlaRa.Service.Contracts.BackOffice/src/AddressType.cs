namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining address types
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// Ordinal values; add new types only at the end.
        /// </summary>
        Customer,
        Yard,
        YardLocation,
        Container,
        Truck,
        Address,
        BlockAndLot,
        City,
        Miscellaneous,
        None,
        PlainIcon,
    }
}
