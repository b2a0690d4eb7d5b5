namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining form category types
    /// </summary>
    public enum FormCategoryType
    {
        /// <summary>
        /// Scale is 0; append new categories at the end.
        /// </summary>
        Scale,
        Cashier,
        Sales,
        Other,
        Bill_of_Lading,
        General_Ledger,
        Mailing,
        Payment,
        Police,
        Printing,
        Scrap,
        Weight,
        Yard,
    }
}
