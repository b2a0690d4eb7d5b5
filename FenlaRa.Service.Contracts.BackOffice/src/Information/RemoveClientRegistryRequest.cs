/*
 * Request to remove one client registry entry, named by ClientId, which starts as Guid.Empty until
 * the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class RemoveClientRegistryRequest : BaseRequest
    {
        public RemoveClientRegistryRequest()
        {
            ClientId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ClientId { get; set; }
    }
}
