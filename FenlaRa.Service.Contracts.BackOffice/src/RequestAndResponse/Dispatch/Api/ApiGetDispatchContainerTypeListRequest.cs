/*
 * Carries two flags for the container type lookup, IsTagRequired and IsAllowOverride. Both start
 * false unless the caller sets them.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchContainerTypeListRequest : BaseRequest
    {
        public ApiGetDispatchContainerTypeListRequest()
            : base()
        {
            this.IsTagRequired = false;
            this.IsAllowOverride = false;
        }

        [DataMember(IsRequired=true)]
        public bool IsTagRequired { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsAllowOverride { get; set; }
    }
}
