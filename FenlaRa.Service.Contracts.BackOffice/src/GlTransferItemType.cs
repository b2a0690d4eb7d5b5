namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining GL transfer item types
    /// </summary>
    public enum GlTransferItemType
    {
        /// <summary>
        /// Ordinal values; these parallel GlAccountType only by name, not by number.
        /// </summary>
        Purchase,
        PurchaseAdjustment,
        CashPayment,
        CheckPayment,
        WriteOff,
        EZCash,
        Invoice,
        PaymentMethodDeduction,
        CreditCard,
    }
}
