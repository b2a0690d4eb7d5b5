/*
 * Carries a customer id, a yard list, an optional currency id and a cash card check flag on a
 * session update request, with the inherited service-side validation flag turned on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByCustomerRequest : SessionUpdateRequest
    {
        public GetApLineItemsByCustomerRequest()
        {
            CustomerId = Guid.Empty;
            YardList = new List<YardListInformation>();
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        /// <summary>
        /// The constructor does not set CurrencyId, so it stays null unless the caller fills it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public bool CheckForCashCard { get; set; }
    }
}
