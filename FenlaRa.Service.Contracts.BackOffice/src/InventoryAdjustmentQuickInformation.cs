using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// InventoryAdjustment entity
	/// </summary>
	/// <remarks>
	/// IMPORTANT: Whenever adding a property to this DataContract, you MUST modify the GetHashCode method in the DataContracts.cs file!!!
	/// </remarks>
	[DataContract]
	public class InventoryAdjustmentQuickInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InventoryAdjustmentQuickInformation()
		{
			// This quick view carries only keys and status. All three ids start as Guid.Empty, so
			// the caller must set them before sending.
			Id = Guid.Empty;
			InventoryId = Guid.Empty;
			UserId = Guid.Empty;
			// Status starts at 0 until the caller assigns a value.
			AdjustmentStatus = 0;
		}

		#region Properties Id guid

		/// <summary>
		/// Id guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
		#endregion 
		#region Properties InventoryId guid

		/// <summary>
		/// InventoryId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }
		#endregion 
		#region Properties UserId guid

		/// <summary>
		/// UserId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid UserId { get; set; }
		#endregion 
		#region Properties AdjustmentStatus int

		/// <summary>
		/// AdjustmentStatus int
		/// </summary>
		[DataMember(IsRequired = true)]
		public int AdjustmentStatus { get; set; }
		#endregion  Properties
	}
}
