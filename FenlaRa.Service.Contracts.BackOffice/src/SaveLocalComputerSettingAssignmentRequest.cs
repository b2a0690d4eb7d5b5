/*
 * Request/response pair for saving one local computer setting assignment.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveLocalComputerSettingAssignmentRequest : BaseRequest
    {
        public SaveLocalComputerSettingAssignmentRequest()
            : base()
        {
            // The request starts with an empty assignment object instead of null. The response
            // adds nothing beyond BaseResponse.
            Assignment = new LocalComputerSettingAssignmentInformation();
        }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingAssignmentInformation Assignment { get; set; }
    }

    [DataContract]
    public class SaveLocalComputerSettingAssignmentResponse : BaseResponse
    {
        public SaveLocalComputerSettingAssignmentResponse()
            : base()
        {
        }
    }
}
