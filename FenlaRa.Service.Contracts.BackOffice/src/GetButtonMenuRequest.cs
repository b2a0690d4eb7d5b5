/*
 * Request for one button menu by Id, with an optional yard.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetButtonMenuRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetButtonMenuRequest()
            : base()
        {
            Id = Guid.Empty;
            // YardId is a nullable Guid and starts null, unlike the Guid.Empty used for Id, so "no
            // yard given" can be told apart from an empty Guid.
            YardId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? YardId { get; set; }
    }
}
