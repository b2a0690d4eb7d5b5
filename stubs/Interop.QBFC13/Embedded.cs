// Stands in for QuickBooks' QBFC13 interop (a host program): the interop's own definitions of the
// six types FenlaRa.GeneralLedger.Quickbooks holds as embedded copies ([TypeIdentifier]); the message sets here return them.
namespace Interop.QBFC13
{
    public interface IBSTRList : IQBBase
    {
        void Add(string addValue);
    }

    public interface IAccountQuery : IQBBase
    {
        IBSTRList IncludeRetElementList { get; }
    }

    public interface IAccountRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }

    public interface IBillQuery : IQBBase
    {
        IORBillQuery ORBillQuery { get; }
        IQBBoolType IncludeLineItems { get; }
    }

    public interface IBillFilter : IQBBase
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }

    public interface IBillMod : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType EditSequence { get; }
        IORItemLineModList ORItemLineModList { get; }
    }
}
