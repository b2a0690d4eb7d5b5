/*
 * Asks the service to store Value for the parameter identified by YardId and ReferenceId, adding
 * to what BaseRequest declares.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter
{
    public class AddAccountingParameterRequest : BaseRequest
    {
        [DataMember]
        public Guid YardId { get; set; }

        [DataMember]
        public Guid ReferenceId { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
