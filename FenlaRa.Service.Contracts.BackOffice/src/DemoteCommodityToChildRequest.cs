/*
 * Request/response pair for demoting a commodity to a child of the parent given by ParentId.
 * Unlike most requests here, it derives from SessionUpdateRequest and tags itself with a session
 * item type. The response reports the outcome in Demoted.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DemoteCommodityToChildRequest : SessionUpdateRequest
    {
        public DemoteCommodityToChildRequest()
            : base()
        {
            // Both ids start as Guid.Empty, so the caller must set them.
            CommodityId = Guid.Empty;
            ParentId = Guid.Empty;
            // Necessary for information to be passed back into the proper workflow.
            base.SessionItemType = (int)BackOffice.SessionItemType.CommodityDemotedToChild;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }
    }

    [DataContract]
    public class DemoteCommodityToChildResponse : BaseResponse
    {
        public DemoteCommodityToChildResponse()
            : base()
        {
            // Demoted starts false, so a response built in code reports no demotion unless it is
            // set.
            Demoted = false;
        }

        [DataMember(IsRequired = true)]
        public bool Demoted { get; set; }
    }
}
