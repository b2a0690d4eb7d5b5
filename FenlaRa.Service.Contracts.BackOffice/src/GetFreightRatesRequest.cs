/*
 * Request for freight rates narrowed by a carrier, a base yard, and lists of customer ids and yard
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightRatesRequest : BaseRequest
    {
        public GetFreightRatesRequest()
        {
            // Both single ids start as Guid.Empty and both id lists start empty rather than null,
            // so callers can add ids without creating the lists.
            CarrierId = Guid.Empty;
            BaseYardId = Guid.Empty;
            CustomerIdList = new List<Guid>();
            YardIdList = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public Guid BaseYardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIdList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIdList { get; set; }
    }
}
