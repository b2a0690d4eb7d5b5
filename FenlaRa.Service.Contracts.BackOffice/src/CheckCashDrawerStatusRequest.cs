/*
 * Asks for the open or closed state of one cash drawer, identified by CashDrawerId, which stays
 * Guid.Empty until set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CheckCashDrawerStatusRequest : BaseRequest
    {
        public CheckCashDrawerStatusRequest()
        {
            CashDrawerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
    }
}
