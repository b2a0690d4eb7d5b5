/*
 * Extends the single-customer request with a list of customer ids. The base constructor runs
 * first, so this one re-sets two inherited values to what the base already chose and then adds the
 * empty Customers list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByCustomersRequest : GetApLineItemsByCustomerRequest
    {
        public GetApLineItemsByCustomersRequest()
        {
            Customers = new List<Guid>();
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> Customers { get; set; }
    }
}
