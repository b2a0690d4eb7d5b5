namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining GL account types
    /// </summary>
    public enum GlAccountType
    {
        /// <summary>
        /// Ordinal values; append only to keep stored account types.
        /// </summary>
        Cash,
        ATM,
        EZCash,
        WriteOff,
        ETF,
        Invoice,
        AccountsPayable,
        AccountsReceivable,
        ExchangeGainLoss,
        SalesTax,
        PaymentMethodDeduction,
        CreditCard,
        Debit,
    }
}
