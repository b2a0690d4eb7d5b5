namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining the customer list date filters
    /// </summary>
    public enum CustomerListDateFilter
    {
        /// <summary>
        /// Value 0 means no date filter is applied.
        /// </summary>
        No_Date_Filter,
        Date_Created,
        Last_Active_Date,
        Birthdate,
        Birthday
    }
}
