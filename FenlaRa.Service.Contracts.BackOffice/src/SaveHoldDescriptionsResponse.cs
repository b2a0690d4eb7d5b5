/*
 * Reply to a hold descriptions save; it declares no members of its own beyond BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveHoldDescriptionsResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public SaveHoldDescriptionsResponse()
            : base()
        {

        }
    }
}
