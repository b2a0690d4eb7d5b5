namespace FenlaRa.GeneralLedger.Objects.Enumerations
{
    /// <summary>
    /// Which report field a purchase line was grouped by.
    /// </summary>
    public enum GeneralLedgerObjectGrouping
    {
        FullItem,
        PriceItem,
        WeightItem,
        Contracts,
        CostOfGoodsSold,
        NotContractOrTicket
    }

    /// <summary>
    /// AddNew, Update and Void tell the QuickBooks transfer what to do; the rest are the kind of
    /// invoice the back office sends.
    /// </summary>
    public enum InvoiceType
    {
        AddNew,
        Update,
        Void,
        Regular,
        Purchase,
        Adjustment
    }

    public enum FileType
    {
        Csv,
        Tab
    }

    /// <summary>
    /// Type of a cell's default value; numbered like the contracts' FieldType (Number is Decimal).
    /// </summary>
    public enum FieldType
    {
        String,
        DateTime,
        Decimal,
        Boolean
    }

    /// <summary>
    /// The cost of goods sold account is the debit side of an invoice line.
    /// </summary>
    public enum TransferAccountType
    {
        Cogs,
        Debit = Cogs,
        Sales,
        Purchase
    }
}
