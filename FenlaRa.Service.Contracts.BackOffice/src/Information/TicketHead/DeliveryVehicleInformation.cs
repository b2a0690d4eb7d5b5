/*
 * Describes the vehicle and trailer on a ticket, with each part kept both as Guid ids and as
 * display strings. The ids and strings are independent properties, so changing an id does not
 * update the matching text. The trailer has no color members, unlike the vehicle. Every member
 * starts as Guid.Empty or an empty string, never null, on a new object.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead
{
	/// <summary>
	/// Represents a the delivery vehicle information for a ticket.
	/// </summary>
	public class DeliveryVehicleInformation
	{
		public DeliveryVehicleInformation()
		{
			VehicleModelId = System.Guid.Empty;
			VehicleMakeId = System.Guid.Empty;
			VehicleColorId = System.Guid.Empty;
			VehicleBodyId = System.Guid.Empty;
			VehicleColor = string.Empty;
			// VehicleYear is a string, so no numeric range is enforced on it.
			VehicleYear = string.Empty;
			VehicleMake = string.Empty;
			VehicleModel = string.Empty;
			VehicleBody = string.Empty;
			VehiclePlate = string.Empty;
			VehicleState = string.Empty;
			// The trailer members mirror the vehicle members one for one, except for color, and
			// start empty in the same way.
			TrailerModelId = System.Guid.Empty;
			TrailerMakeId = System.Guid.Empty;
			TrailerBodyId = System.Guid.Empty;
			TrailerMake = string.Empty;
			TrailerModel = string.Empty;
			TrailerBody = string.Empty;
			TrailerPlate = string.Empty;
			TrailerState = string.Empty;
		}

		[DataMember]
		public System.Guid VehicleModelId { get; set; }

		[DataMember]
		public System.Guid VehicleMakeId { get; set; }

		[DataMember]
		public System.Guid VehicleColorId { get; set; }

		[DataMember]
		public System.Guid VehicleBodyId { get; set; }


		[DataMember]
		public string VehicleColor { get; set; }

		[DataMember]
		public string VehicleYear { get; set; }

		[DataMember]
		public string VehicleMake { get; set; }

		[DataMember]
		public string VehicleModel { get; set; }

		[DataMember]
		public string VehicleBody { get; set; }

		[DataMember]
		public string VehiclePlate { get; set; }

		[DataMember]
		public string VehicleState { get; set; }


		// Trailer

		[DataMember]
		public System.Guid TrailerModelId { get; set; }

		[DataMember]
		public System.Guid TrailerMakeId { get; set; }

		[DataMember]
		public System.Guid TrailerBodyId { get; set; }

		[DataMember]
		public string TrailerMake { get; set; }

		[DataMember]
		public string TrailerModel { get; set; }

		[DataMember]
		public string TrailerBody { get; set; }

		[DataMember]
		public string TrailerPlate { get; set; }

		[DataMember]
		public string TrailerState { get; set; }

	}
}
