/*
 * Response carrying one dispatch email record. The constructor pre-fills it with a new empty
 * record, and it is marked required.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchEmailResponse : RequestAndResponse.BaseResponse
    {
        public GetDispatchEmailResponse()
        {
            this.Email = new DispatchEmailInformation();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public DispatchEmailInformation Email { get; set; }
    }
}
