/*
 * Asks for the stored parameter value of one YardId and ReferenceId pair; no constructor sets
 * defaults.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter
{
    public class GetAccountingParameterRequest : BaseRequest
    {
        [DataMember]
        public Guid YardId { get; set; }

        [DataMember]
        public Guid ReferenceId { get; set; }
    }
}
