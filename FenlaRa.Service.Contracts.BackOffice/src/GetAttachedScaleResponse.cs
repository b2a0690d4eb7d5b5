/*
 * Response contract returning a single AttachedScaleInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAttachedScaleResponse : BaseResponse
    {
        public GetAttachedScaleResponse()
        {
            // Created up front so a freshly built response has a non-null AttachedScale.
            this.AttachedScale = new AttachedScaleInformation();
        }

        [DataMember(IsRequired = true)]
        public AttachedScaleInformation AttachedScale{ get; set; }
    }
}
