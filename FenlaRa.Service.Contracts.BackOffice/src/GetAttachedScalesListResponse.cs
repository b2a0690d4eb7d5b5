/*
 * Response contract returning a list of AttachedScalesListInformation entries.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAttachedScalesListResponse : BaseResponse 
    {
        public GetAttachedScalesListResponse()
        {
            // Starts empty, so a response with no entries holds an empty list rather than null.
            this.AttachedScalesList = new List<AttachedScalesListInformation>();
        }

        [DataMember(IsRequired=true)]
        public List<AttachedScalesListInformation> AttachedScalesList { get; set; }
    }
}
