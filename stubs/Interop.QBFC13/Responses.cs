// Stands in for QuickBooks' QBFC13 interop (a host program): the objects a response returns.
namespace Interop.QBFC13
{
    public interface IAccountRetList : IQBBase
    {
        int Count { get; }
        IAccountRet GetAt(int index);
    }

    public interface ICurrencyRetList : IQBBase
    {
        int Count { get; }
        ICurrencyRet GetAt(int index);
    }

    public interface ICurrencyRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
        IQBStringType CurrencyCode { get; }
        IQBFloatType ExchangeRate { get; }
        IQBDateType AsOfDate { get; }
        IQBBoolType IsActive { get; }
    }

    public interface ICustomerRetList : IQBBase
    {
        int Count { get; }
        ICustomerRet GetAt(int index);
    }

    public interface ICustomerRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface IClassRetList : IQBBase
    {
        int Count { get; }
        IClassRet GetAt(int index);
    }

    public interface IClassRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface IItemInventoryRetList : IQBBase
    {
        int Count { get; }
        IItemInventoryRet GetAt(int index);
    }

    public interface IItemInventoryRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface IItemNonInventoryRetList : IQBBase
    {
        int Count { get; }
        IItemNonInventoryRet GetAt(int index);
    }

    public interface IItemNonInventoryRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface ISalesTaxCodeRetList : IQBBase
    {
        int Count { get; }
        ISalesTaxCodeRet GetAt(int index);
    }

    public interface ISalesTaxCodeRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface IVendorRetList : IQBBase
    {
        int Count { get; }
        IVendorRet GetAt(int index);
    }

    public interface IVendorRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface IInvoiceRetList : IQBBase
    {
        int Count { get; }
        IInvoiceRet GetAt(int index);
    }

    public interface IInvoiceRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType EditSequence { get; }
        IQBStringType RefNumber { get; }
        IORInvoiceLineRetList ORInvoiceLineRetList { get; }
    }

    public interface IORInvoiceLineRetList : IQBBase
    {
        int Count { get; }
        IORInvoiceLineRet GetAt(int index);
    }

    public interface IORInvoiceLineRet : IQBBase
    {
        IInvoiceLineRet InvoiceLineRet { get; }
    }

    /// <summary>
    /// Lacks TxnLineID, which the QBFC13 IInvoiceLineRet has.
    /// </summary>
    public interface IInvoiceLineRet : IQBBase
    {
        IQBBaseRef ItemRef { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBAmountType Amount { get; }
        IQBBaseRef ClassRef { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }

    public interface IBillRetList : IQBBase
    {
        int Count { get; }
        IBillRet GetAt(int index);
    }

    public interface IBillRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType EditSequence { get; }
        IQBBaseRef VendorRef { get; }
        IORItemLineRetList ORItemLineRetList { get; }
    }

    public interface IVendorCreditRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType EditSequence { get; }
        IORItemLineRetList ORItemLineRetList { get; }
    }

    public interface IORItemLineRetList : IQBBase
    {
        int Count { get; }
        IORItemLineRet GetAt(int index);
    }

    public interface IORItemLineRet : IQBBase
    {
        IItemLineRet ItemLineRet { get; }
        IItemGroupLineRet ItemGroupLineRet { get; }
    }

    public interface IItemGroupLineRet : IQBBase
    {
        IQBIDType TxnLineID { get; }
    }

    /// <summary>
    /// Lacks ItemRef, which the QBFC13 IItemLineRet has.
    /// </summary>
    public interface IItemLineRet : IQBBase
    {
        IQBIDType TxnLineID { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBAmountType Amount { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }
}
