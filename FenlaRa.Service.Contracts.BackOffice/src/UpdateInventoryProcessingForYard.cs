using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region UpdateInventoryProcessingForYard

	/// <summary>
	/// Creates a new instance of the UpdateInventoryProcessingForYardRequest class.
	/// </summary>
	[DataContract]
	public class UpdateInventoryProcessingForYardRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the UpdateInventoryProcessingForYardRequest class.
		/// </summary>
		public UpdateInventoryProcessingForYardRequest()
		{
			// Guid.Empty means no yard chosen. InventoryUpdate starts false, so a request built
			// without setting it asks to turn inventory processing off.
			YardId = Guid.Empty;
			InventoryUpdate = false;
		}

		[DataMember(IsRequired = true)]
		public bool InventoryUpdate
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the UpdateInventoryProcessingForYardResponse class.
	/// </summary>
	[DataContract]
	public class UpdateInventoryProcessingForYardResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the UpdateInventoryProcessingForYardResponse class.
		/// </summary>
		public UpdateInventoryProcessingForYardResponse()
		{ }
	}

	#endregion
}
