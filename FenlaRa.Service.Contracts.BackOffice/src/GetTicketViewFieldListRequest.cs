/*
 * Request message that adds no members to BaseRequest.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketViewFieldListRequest : BaseRequest
    {
        public GetTicketViewFieldListRequest() : base() { }
    }
}
