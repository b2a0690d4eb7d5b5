/*
 * Request that saves several freight rates at once, optionally tied to a contract head through a
 * nullable id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveFreightRatesRequest : BaseRequest
    {
        public SaveFreightRatesRequest()
        {
            // The property is typed as IEnumerable, so callers can assign any sequence, while the
            // default is an empty List.
            Rates = new List<FreightRateInformation>();
            ContractHeadId = null;
        }

        [DataMember(IsRequired = true)]
        public IEnumerable<FreightRateInformation> Rates { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContractHeadId { get; set; }
    }
}
