namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enum containing Coin Dispenser Types
    /// </summary>
    public enum CoinDispenserType
    {
        /// <summary>
        /// Not_Attached is 0, so the default means no dispenser.
        /// </summary>
        Not_Attached,
        Attached_to_PC,
        Attached_to_ATM,
    }
}
