using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryStatusResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryStatusResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryStatusResponse()
		{
            // Both unit strings start empty rather than null, and each status block gets an empty
            // object. This way callers can read every member of the response without null checks,
            // even for blocks the service leaves unfilled.
            CurrentUnitOfMeasure = string.Empty;
            InventoryUnitOfMeasure = string.Empty;
            // Seven status blocks are created: the beginning of month status, plus one for each
            // movement kind in the month. The movement kinds are purchase, shipment, transfer,
            // adjustment, pack and contract. Each is a separate InventoryStatusInformation
            // instance.
            BeginningOfMonthStatus = new InventoryStatusInformation();
            InventoryMonthPurchaseStatus = new InventoryStatusInformation();
            InventoryMonthShipmentStatus = new InventoryStatusInformation();
            InventoryMonthTransferStatus = new InventoryStatusInformation();
            InventoryMonthAdjustmentStatus = new InventoryStatusInformation();
            InventoryMonthPackStatus = new InventoryStatusInformation();
            InventoryMonthContractStatus = new InventoryStatusInformation();
        }

        /// <summary>
        /// Contains the beginning of month status for the selected month
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation BeginningOfMonthStatus { get; set; }

        /// <summary>
        /// The current unit of measure (defautl for day to day functions)
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CurrentUnitOfMeasure { get; set; }

        /// <summary>
        /// Contains the adjustment status for the current month to dated selected
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryMonthAdjustmentStatus { get; set; }

        /// <summary>
        /// Contains the contract status for the current month to dated selected
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryMonthContractStatus { get; set; }

        /// <summary>
        /// Contains the pack/reweighs status for the current month to dated selected
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryMonthPackStatus { get; set; }

        /// <summary>
        /// Contains the purchase status for the current month to dated selected
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryMonthPurchaseStatus { get; set; }

        /// <summary>
        /// Contains the shipments status for the current month to dated selected
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryMonthShipmentStatus { get; set; }

        /// <summary>
        /// Contains the transfer status for the current month to dated selected
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryMonthTransferStatus { get; set; }

        /// <summary>
        /// The inventory unit of measure
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryUnitOfMeasure { get; set; }
    }
}
