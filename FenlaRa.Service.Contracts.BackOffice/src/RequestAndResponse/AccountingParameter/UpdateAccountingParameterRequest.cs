/*
 * Has the same shape as the add request: YardId and ReferenceId name the parameter, and Value is
 * the new text to store.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter
{
    public class UpdateAccountingParameterRequest : BaseRequest
    {
        [DataMember]
        public Guid YardId { get; set; }

        [DataMember]
        public Guid ReferenceId { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
