/*
 * Response for saving approvals by ticket head ids; it has no members beyond its base.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketApprovalByTicketHeadIdResponse : RequestAndResponse.BaseResponse
    {
        public SaveTicketApprovalByTicketHeadIdResponse()
        {
            
        }
    }
}
