// Stands in for QuickBooks' QBFC13 interop (a host program): the session manager and message sets.
using System.Collections.Generic;

namespace Interop.QBFC13
{
    public enum ENConnectionType
    {
        ctLocalQBD = 1
    }

    public enum ENOpenMode
    {
        omDontCare = 2
    }

    /// <summary>
    /// A session with no QuickBooks behind it: it takes every request and answers as an empty
    /// company file does.
    /// </summary>
    public class QBSessionManager
    {
        /// <summary>
        /// Does nothing here, while the QBFC13 session manager connects to QuickBooks and throws a
        /// COMException when it cannot; BeginSession likewise opens no file.
        /// </summary>
        public void OpenConnection2(string appID, string appName, ENConnectionType connType)
        {
        }

        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
        }

        public IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion)
        {
            return QBObject.Create<IMsgSetRequest>();
        }

        /// <summary>
        /// Queries find nothing; adds refer to objects the file lacks; mods find no object.
        /// </summary>
        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            var responses = new ResponseList();
            for (var i = 0; i < request.RequestList.Count; i++)
            {
                var type = QBObject.TypeOf(request.RequestList.GetAt(i).Detail).Name;
                // The status depends only on the suffix of the request's type name, never on the
                // values set in it, while QuickBooks checks each request's content.
                if (type.EndsWith("Query"))
                    responses.Add(new Response { StatusCode = 1, StatusSeverity = "Info", StatusMessage = "A query request did not find a matching object in QuickBooks" });
                else if (type.EndsWith("Mod"))
                    responses.Add(new Response { StatusCode = 3120, StatusSeverity = "Error", StatusMessage = "Object specified in the request cannot be found." });
                else
                    responses.Add(new Response { StatusCode = 3140, StatusSeverity = "Error", StatusMessage = "There is an invalid reference to QuickBooks in the request." });
            }
            return new MsgSetResponse { ResponseList = responses };
        }

        public void EndSession()
        {
        }

        public void CloseConnection()
        {
        }
    }

    public interface IMsgSetRequest
    {
        IRequestList RequestList { get; }

        string ToXMLString();

        IAccountQuery AppendAccountQueryRq();
        IBillAdd AppendBillAddRq();
        IBillMod AppendBillModRq();
        IBillQuery AppendBillQueryRq();
        ICheckAdd AppendCheckAddRq();
        IClassQuery AppendClassQueryRq();
        ICreditMemoAdd AppendCreditMemoAddRq();
        ICurrencyQuery AppendCurrencyQueryRq();
        ICustomerQuery AppendCustomerQueryRq();
        IInvoiceAdd AppendInvoiceAddRq();
        IInvoiceMod AppendInvoiceModRq();
        IInvoiceQuery AppendInvoiceQueryRq();
        IItemInventoryAdd AppendItemInventoryAddRq();
        IItemInventoryQuery AppendItemInventoryQueryRq();
        IItemNonInventoryQuery AppendItemNonInventoryQueryRq();
        IJournalEntryAdd AppendJournalEntryAddRq();
        ISalesTaxCodeQuery AppendSalesTaxCodeQueryRq();
        IVendorCreditAdd AppendVendorCreditAddRq();
        IVendorCreditMod AppendVendorCreditModRq();
        IVendorQuery AppendVendorQueryRq();
    }

    public interface IRequestList
    {
        int Count { get; }

        IRequest GetAt(int index);
    }

    public interface IRequest
    {
        IQBBase Detail { get; }
    }

    public interface IMsgSetResponse
    {
        IResponseList ResponseList { get; }
    }

    public interface IResponseList
    {
        int Count { get; }

        IResponse GetAt(int index);
    }

    public interface IResponse
    {
        int StatusCode { get; }

        string StatusMessage { get; }

        string StatusSeverity { get; }

        IQBBase Detail { get; }
    }

    internal class MsgSetResponse : IMsgSetResponse
    {
        public IResponseList ResponseList { get; set; }
    }

    internal class ResponseList : List<IResponse>, IResponseList
    {
        public IResponse GetAt(int index)
        {
            return this[index];
        }
    }

    internal class Response : IResponse
    {
        public int StatusCode { get; set; }

        public string StatusMessage { get; set; }

        public string StatusSeverity { get; set; }

        public IQBBase Detail { get; set; }
    }
}
