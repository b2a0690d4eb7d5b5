namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining Accounting System Types
    /// </summary>
    public enum AccountingSystemType
    {
        /// <summary>
        /// Stored as an ordinal, so append new systems at the end.
        /// </summary>
        Quickbooks,
        Mas90,
        FlatFile,
        Self,
    }
}
