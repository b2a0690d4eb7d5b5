/*
 * Request naming one pack to unvoid by id, which holds Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UnVoidPackRequest : BaseRequest
    {
        public UnVoidPackRequest()
        {
            PackId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
    }
}
