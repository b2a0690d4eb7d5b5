namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enum containing Coin Changer Types
    /// </summary>
    public enum CoinChangerType
    {
        /// <summary>
        /// Ordinal values; append new types at the end.
        /// </summary>
        Serial,
        USB,
    }
}
