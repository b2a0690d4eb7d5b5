/*
 * Request naming a yard, currency and general ledger by id, plus a start date. The constructor
 * sets the three ids to Guid.Empty; StartDate is not set there and stays at DateTime's default,
 * its minimum value, until the caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SetBuyTransferStatusByDateRangeRequest : BaseRequest
    {
        public SetBuyTransferStatusByDateRangeRequest()
        {
            YardId = Guid.Empty;
            CurrencyId = Guid.Empty;
            GeneralLedgerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid GeneralLedgerId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
    }
}
