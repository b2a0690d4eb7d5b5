namespace FenlaRa.GeneralLedger.Objects.Enumerations
{
    /// <summary>
    /// Kind of a transfer group. The first values match GlTransferItemType, which the report rows
    /// carry as GlType; the plug-ins' older names stand as aliases of the groups the client builds.
    /// </summary>
    public enum GeneralledgerObjectType
    {
        Purchase = 0,
        PurchaseObject = Purchase,
        Receipt = Purchase,
        PurchaceAdjustment = 1,
        Adjustment = PurchaceAdjustment,
        PurchaseAdjustment = PurchaceAdjustment,
        PurchaseAdjustmentObject = PurchaceAdjustment,
        VendorInvoice = PurchaceAdjustment,
        Cash = 2,
        CashPayments = Cash,
        Check = 3,
        CheckPayment = Check,
        WriteOff = 4,
        EzCash = 5,
        InvoiceItem = 6,
        BuyPaymentMethodDeduction = 7,
        PaymentMethodDeduction = BuyPaymentMethodDeduction,
        CreditCard = 8,
        Payment = 9,
        GlobalDiscount = 10
    }
}
