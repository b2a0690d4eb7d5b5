/*
 * Empty reply to adding an inventory adjustment; BaseResponse members only.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Inventory
{
    public class AddInventoryAdjustmentResponse : BaseResponse
    {
    }
}
