/*
 * Carries shipment items, transfer items, a shipment net weight and a unit of measure together;
 * both item lists start null, so users must assign or check them.
 */
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class InventoryToleranceDataModel
    {
        public InventoryToleranceDataModel()
        {
            ShipmentItems = null;
            TransferItems = null;
            UnitOfMeasure = string.Empty;
            ShipmentNetWeight = 0M;
        }
        public List<ShipmentItemInformation> ShipmentItems;
        public List<TransferSentItemDataModel> TransferItems { get; set; }
        public decimal ShipmentNetWeight;
        public string UnitOfMeasure;
    }
}
