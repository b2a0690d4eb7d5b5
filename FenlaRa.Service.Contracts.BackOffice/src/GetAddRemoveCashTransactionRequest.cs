/*
 * Requests one add or remove cash transaction by id. The property name TrancasctionId is also the
 * serialized element name, so renaming it changes the message.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAddRemoveCashTransactionRequest : BaseRequest
    {
        public GetAddRemoveCashTransactionRequest()
        {
            TrancasctionId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TrancasctionId { get; set; }
    }
}
