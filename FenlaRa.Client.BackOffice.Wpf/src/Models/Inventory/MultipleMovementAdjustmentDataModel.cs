/*
 * Groups one source adjustment with two collections of adjustments, one for the from side and one
 * for the to side. The constructor leaves FromAdjustment null and starts both collections empty,
 * so items can be added without first creating them.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
	/// <summary>
	/// Data structure for inventory multiple adjustment movements
	/// </summary>
	public class MultipleMovementAdjustmentDataModel
	{
		public MultipleMovementAdjustmentDataModel()
		{
			FromAdjustment = null;
			FromAdjustments = new System.Collections.ObjectModel.ObservableCollection<InventoryAdjustmentDataModel>();
			ToAdjustments = new System.Collections.ObjectModel.ObservableCollection<InventoryAdjustmentDataModel>();
		}
		public InventoryAdjustmentDataModel FromAdjustment { get; set; }
		public System.Collections.ObjectModel.ObservableCollection<InventoryAdjustmentDataModel> FromAdjustments { get; set; }
		public System.Collections.ObjectModel.ObservableCollection<InventoryAdjustmentDataModel> ToAdjustments { get; set; }
	}
}
