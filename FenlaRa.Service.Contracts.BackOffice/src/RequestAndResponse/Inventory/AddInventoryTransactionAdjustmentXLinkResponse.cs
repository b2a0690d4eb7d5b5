/*
 * Reply whose only data beyond BaseResponse is the EntityId Guid inherited from UpdateResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Inventory
{
    public class AddInventoryTransactionAdjustmentXLinkResponse : UpdateResponse
    {
    }
}
