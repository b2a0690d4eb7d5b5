/*
 * Request for the payable line items of a batch payment, filtered by account type, date, yards and
 * an optional currency. It derives from SessionUpdateRequest and tags itself with the batch
 * payment session item type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBatchCheckLineItemsRequest : SessionUpdateRequest
    {
        [DataMember(IsRequired = true)]
        public Guid AccountTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime Date { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsByChecksOnly { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsByDueDate { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        public GetBatchCheckLineItemsRequest()
        {
            IsByChecksOnly = false;
            IsByDueDate = false;
            // Date starts at the current time from DateHelper.Now, taken when the object is built.
            Date = DateHelper.Now();
            AccountTypeId = Guid.Empty;
            YardIds = new List<Guid>();
            CurrencyId = null;
            // Stores the SessionItemType enum member as an int in the inherited SessionItemType
            // property; the BackOffice. prefix tells the enum apart from that property of the same
            // name.
            SessionItemType = (int)BackOffice.SessionItemType.BatchPayment;
            IsServiceSideValidator = true;
        }
    }
}
