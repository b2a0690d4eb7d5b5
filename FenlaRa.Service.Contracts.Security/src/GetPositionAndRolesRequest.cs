/*
 * Asks for one position and its roles by id; PositionId stays Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetPositionAndRolesRequest : BaseRequest
    {
        public GetPositionAndRolesRequest()
        {
            this.PositionId = Guid.Empty;
        }
         [DataMember(IsRequired = true)]
        public Guid PositionId { get; set; }
    }
}
