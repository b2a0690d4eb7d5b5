/*
 * Request that sets the auto-send email flag on one contract; ContractId starts as Guid.Empty and
 * AutoSendEmail as false until the caller sets them.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SetContractAutoSendEmailRequest : BaseRequest
    {
        public SetContractAutoSendEmailRequest()
        {
            ContractId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public bool AutoSendEmail { get; set; }
    }
}
