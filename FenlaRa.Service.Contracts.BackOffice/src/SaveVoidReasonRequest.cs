/*
 * Sends one VoidReasonInformation to be saved. The constructor creates an empty one, so Reason is
 * not null before the caller fills it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveVoidReasonRequest : BaseRequest
    {
        public SaveVoidReasonRequest()
        {
            Reason = new VoidReasonInformation();
        }

        [DataMember(IsRequired = true)]
        public VoidReasonInformation Reason { get; set; } 


    }
}
