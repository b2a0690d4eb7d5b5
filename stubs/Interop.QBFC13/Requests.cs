// Stands in for QuickBooks' QBFC13 interop (a host program): the request types the transfer fills.
namespace Interop.QBFC13
{
    /// <summary>
    /// Declares no members, while the QBFC13 IAccountAdd has Name, AccountType and more, so a
    /// request made from it carries no fields here.
    /// </summary>
    public interface IAccountAdd : IQBBase
    {
    }

    public interface ICurrencyQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface ICustomerQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface IClassQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface IItemInventoryQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface IItemNonInventoryQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface ISalesTaxCodeQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface IVendorQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
        IORVendorListQuery ORVendorListQuery { get; }
    }

    /// <summary>
    /// The QBFC13 interface also offers ListIDList and VendorListFilter; only FullNameList is here.
    /// </summary>
    public interface IORVendorListQuery : IQBBase
    {
        IBSTRList FullNameList { get; }
    }

    public interface IInvoiceQuery : IQBBase
    {
        IQBBoolType IncludeLineItems { get; }
        IORInvoiceQuery ORInvoiceQuery { get; }
    }

    /// <summary>
    /// The QBFC13 interface also offers TxnIDList and InvoiceFilter; only RefNumberList is here.
    /// </summary>
    public interface IORInvoiceQuery : IQBBase
    {
        IBSTRList RefNumberList { get; }
    }

    public interface IORBillQuery : IQBBase
    {
        IBillFilter BillFilter { get; }
    }

    public interface IORDateRangeFilter : IQBBase
    {
        ITxnDateRangeFilter TxnDateRangeFilter { get; }
    }

    public interface ITxnDateRangeFilter : IQBBase
    {
        IORTxnDateRangeFilter ORTxnDateRangeFilter { get; }
    }

    public interface IORTxnDateRangeFilter : IQBBase
    {
        ITxnDateFilter TxnDateFilter { get; }
    }

    public interface ITxnDateFilter : IQBBase
    {
        IQBDateType FromTxnDate { get; }
        IQBDateType ToTxnDate { get; }
    }

    public interface IItemInventoryAdd : IQBBase
    {
        IQBStringType Name { get; }
        IQBBaseRef IncomeAccountRef { get; }
        IQBBaseRef AssetAccountRef { get; }
        IQBBaseRef COGSAccountRef { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }

    public interface IBillAdd : IQBBase
    {
        IQBBaseRef VendorRef { get; }
        IQBBaseRef APAccountRef { get; }
        IQBDateType TxnDate { get; }
        IQBStringType RefNumber { get; }
        IQBStringType Memo { get; }
        IQBFloatType ExchangeRate { get; }
        IExpenseLineAddList ExpenseLineAddList { get; }
        IORItemLineAddList ORItemLineAddList { get; }
    }

    public interface IVendorCreditAdd : IQBBase
    {
        IQBBaseRef VendorRef { get; }
        IQBBaseRef APAccountRef { get; }
        IQBDateType TxnDate { get; }
        IQBStringType RefNumber { get; }
        IQBStringType Memo { get; }
        IQBFloatType ExchangeRate { get; }
        IExpenseLineAddList ExpenseLineAddList { get; }
        IORItemLineAddList ORItemLineAddList { get; }
    }

    public interface IVendorCreditMod : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType EditSequence { get; }
        IORItemLineModList ORItemLineModList { get; }
    }

    public interface ICheckAdd : IQBBase
    {
        IQBBaseRef AccountRef { get; }
        IQBBaseRef PayeeEntityRef { get; }
        IQBStringType RefNumber { get; }
        IQBDateType TxnDate { get; }
        IQBStringType Memo { get; }
        IQBBoolType IsToBePrinted { get; }
        IQBFloatType ExchangeRate { get; }
        IExpenseLineAddList ExpenseLineAddList { get; }
    }

    public interface IExpenseLineAddList : IQBBase
    {
        IExpenseLineAdd Append();
    }

    public interface IExpenseLineAdd : IQBBase
    {
        IQBBaseRef AccountRef { get; }
        IQBAmountType Amount { get; }
        IQBStringType Memo { get; }
        IQBBaseRef ClassRef { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }

    public interface IORItemLineAddList : IQBBase
    {
        IORItemLineAdd Append();
    }

    /// <summary>
    /// The QBFC13 interface also offers ItemGroupLineAdd; only ItemLineAdd is here.
    /// </summary>
    public interface IORItemLineAdd : IQBBase
    {
        IItemLineAdd ItemLineAdd { get; }
    }

    public interface IItemLineAdd : IQBBase
    {
        IQBBaseRef ItemRef { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBAmountType Amount { get; }
        IQBBaseRef ClassRef { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }

    public interface IORItemLineModList : IQBBase
    {
        IORItemLineMod Append();
    }

    public interface IORItemLineMod : IQBBase
    {
        IItemLineMod ItemLineMod { get; }
        IItemGroupLineMod ItemGroupLineMod { get; }
    }

    public interface IItemGroupLineMod : IQBBase
    {
        IQBIDType TxnLineID { get; }
    }

    public interface IItemLineMod : IQBBase
    {
        IQBIDType TxnLineID { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBAmountType Amount { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }

    public interface IInvoiceAdd : IQBBase
    {
        IQBBaseRef CustomerRef { get; }
        IQBBaseRef ARAccountRef { get; }
        IQBDateType TxnDate { get; }
        IQBStringType RefNumber { get; }
        IQBStringType PONumber { get; }
        IQBStringType Memo { get; }
        IQBBaseRef CustomerSalesTaxCodeRef { get; }
        IQBFloatType ExchangeRate { get; }
        IORInvoiceLineAddList ORInvoiceLineAddList { get; }
    }

    public interface IORInvoiceLineAddList : IQBBase
    {
        IORInvoiceLineAdd Append();
    }

    /// <summary>
    /// The QBFC13 interface also offers InvoiceGroupLineAdd; only InvoiceLineAdd is here.
    /// </summary>
    public interface IORInvoiceLineAdd : IQBBase
    {
        IInvoiceLineAdd InvoiceLineAdd { get; }
    }

    public interface IInvoiceLineAdd : IQBBase
    {
        IQBBaseRef ItemRef { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBAmountType Amount { get; }
        IQBBaseRef ClassRef { get; }
        IQBStringType Other1 { get; }
    }

    public interface IInvoiceMod : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType EditSequence { get; }
        IQBStringType RefNumber { get; }
    }

    public interface ICreditMemoAdd : IQBBase
    {
        IQBBaseRef CustomerRef { get; }
        IQBBaseRef ARAccountRef { get; }
        IQBDateType TxnDate { get; }
        IQBBaseRef CustomerSalesTaxCodeRef { get; }
        IQBFloatType ExchangeRate { get; }
        IORCreditMemoLineAddList ORCreditMemoLineAddList { get; }
    }

    public interface IORCreditMemoLineAddList : IQBBase
    {
        IORCreditMemoLineAdd Append();
    }

    public interface IORCreditMemoLineAdd : IQBBase
    {
        ICreditMemoLineAdd CreditMemoLineAdd { get; }
    }

    public interface ICreditMemoLineAdd : IQBBase
    {
        IQBBaseRef ItemRef { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBAmountType Amount { get; }
        IQBBaseRef ClassRef { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }

    public interface IJournalEntryAdd : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBStringType Memo { get; }
        IORHomeCurrencyAdjustment ORHomeCurrencyAdjustment { get; }
        IORJournalLineList ORJournalLineList { get; }
    }

    public interface IORHomeCurrencyAdjustment : IQBBase
    {
        IQBBoolType IsHomeCurrencyAdjustment { get; }
    }

    public interface IORJournalLineList : IQBBase
    {
        IORJournalLine Append();
    }

    public interface IORJournalLine : IQBBase
    {
        IJournalDebitLine JournalDebitLine { get; }
        IJournalCreditLine JournalCreditLine { get; }
    }

    public interface IJournalDebitLine : IQBBase
    {
        IQBBaseRef AccountRef { get; }
        IQBAmountType Amount { get; }
        IQBStringType Memo { get; }
        IQBBaseRef EntityRef { get; }
    }

    public interface IJournalCreditLine : IQBBase
    {
        IQBBaseRef AccountRef { get; }
        IQBAmountType Amount { get; }
        IQBStringType Memo { get; }
        IQBBaseRef EntityRef { get; }
    }
}
