/*
 * Reply to the change-contract-items call; it adds nothing to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class ChangeShipmentItemsContractItemsResponse : BaseResponse
    {
        public ChangeShipmentItemsContractItemsResponse()
        {
        }
    }
}
