/*
 * Asks whether one pack list has been invoiced. PackListId names the pack list and is Guid.Empty
 * until the caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CheckPackListInvoiceStatusRequest : BaseRequest
    {
        public CheckPackListInvoiceStatusRequest()
        {
            PackListId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }
    }
}
