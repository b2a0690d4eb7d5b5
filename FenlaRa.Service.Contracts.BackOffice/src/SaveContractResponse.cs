/*
 * Response that may return the id of a saved contract head; the id is nullable and starts null.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveContractResponse : BaseResponse
    {
        public SaveContractResponse()
        {
            ContractHeadId = null;
        }
        [DataMember(IsRequired = true)]
        public Guid? ContractHeadId { get; set; }
    }
}
