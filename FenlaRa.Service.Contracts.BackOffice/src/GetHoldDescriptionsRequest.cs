/*
 * Request for the hold descriptions; it has no members of its own beyond BaseRequest.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetHoldDescriptionsRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetHoldDescriptionsRequest()
            : base()
        {

        }
    }
}
