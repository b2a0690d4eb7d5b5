/*
 * Response carrying one approval list, which the constructor pre-fills with a new empty
 * ApprovalListInformation.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalListResponse : RequestAndResponse.BaseResponse
    {
        public GetTicketApprovalListResponse()
        {
            this.ApprovalList = new ApprovalListInformation();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApprovalListInformation ApprovalList { get; set; }
    }
}
