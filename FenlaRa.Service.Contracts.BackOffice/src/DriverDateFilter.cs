namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A list of driver date filters
    /// </summary>
    public enum DriverDateFilter
    {
        /// <summary>
        /// Value 0 means no date filter is applied.
        /// </summary>
        None,
        License_Expiration,
        Last_Physical,
        Next_Physical,
        Last_Drug_Test,
        Next_Drug_Test
    }
}
