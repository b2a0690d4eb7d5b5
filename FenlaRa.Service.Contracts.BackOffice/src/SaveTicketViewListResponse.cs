/*
 * Response message with no members of its own beyond BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketViewListResponse : BaseResponse
    {
        public SaveTicketViewListResponse() :
            base()
        {
        }
    }
}
