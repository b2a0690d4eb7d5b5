/*
 * Request for all ticket approval lists, with one flag, starting false, for including inactive
 * ones.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalListsRequest : RequestAndResponse.BaseRequest
    {
        public GetTicketApprovalListsRequest()
        {
            this.IncludeInactive = false;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeInactive { get; set; }
    }
}
