/*
 * Request contract for one customer, carrying a DateFrom, a StartingAwardBalance and an
 * OverrideAllTickets flag.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class OverrideRewardsRequest : BaseRequest
    {
        public OverrideRewardsRequest()
        {
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// The constructor does not set DateFrom, so a new instance holds DateTime.MinValue until
        /// it is assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateFrom { get; set; }

        [DataMember(IsRequired = true)]
        public decimal StartingAwardBalance { get; set; }

        [DataMember(IsRequired = true)]
        public bool OverrideAllTickets { get; set; }
    }
}
