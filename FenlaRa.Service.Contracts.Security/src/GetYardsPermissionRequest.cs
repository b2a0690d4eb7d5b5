/*
 * Requests yard permission data; its only member, IsCorporateUser, is sent as false unless the
 * caller sets it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetYardsPermissionRequest : BaseRequest
    {
        public GetYardsPermissionRequest()
        {
            this.IsCorporateUser = false;
        }
        [DataMember(IsRequired = true)]
        public bool IsCorporateUser { get; set; }
    }
}
