/*
 * Requests basic inventory entries for a single yard. The yard id is flagged IsRequired and starts
 * as Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Inventory;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetBasicInventoryByYardRequest : BaseRequest
    {
        public GetBasicInventoryByYardRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
