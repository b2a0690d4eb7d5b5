/*
 * Add request built on UpdateRequest, so the new adjustment travels in Information as
 * InventoryAdjustmentInformation.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Inventory
{
    public class AddInventoryAdjustmentRequest : UpdateRequest<InventoryAdjustmentInformation>
    {
    }
}
