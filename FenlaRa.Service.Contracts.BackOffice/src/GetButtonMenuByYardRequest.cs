/*
 * Request that pairs a menu Guid with a yard Guid to fetch one button menu for that yard; both
 * start at Guid.Empty until the caller sets them.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetButtonMenuByYardRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetButtonMenuByYardRequest()
            : base()
        {
            MenuId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid MenuId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
