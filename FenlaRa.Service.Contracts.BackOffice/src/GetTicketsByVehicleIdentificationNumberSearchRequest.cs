/*
 * Holds the filters for a ticket search by vehicle identification number: free text for VIN and
 * year, a date window, vehicle lists and a yard selection.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTicketsByVehicleIdentificationNumberSearchRequest : BaseRequest
	{
		public GetTicketsByVehicleIdentificationNumberSearchRequest() : base()
		{
			// Start and end each take their own DateHelper.Now() call, so by default the window
			// begins and ends at about the same instant.
			StartDate = DateHelper.Now();
			EndDate = DateHelper.Now();
			// The four vehicle filters and both text filters start null until the caller fills
			// them.
			VehicleMake = null;
			VehicleModel = null;
			VehicleBody = null;
			VehicleColor = null;
			VinSearchText = null;
			YearSearchText = null;
			Yards = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public string VinSearchText { get; set; }

		[DataMember(IsRequired = true)]
		public string YearSearchText { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime EndDate { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime StartDate { get; set; }

		[DataMember(IsRequired = true)]
		public UserDefinedListInformation VehicleBody { get; set; }

		[DataMember(IsRequired = true)]
		public UserDefinedListInformation VehicleColor { get; set; }

		[DataMember(IsRequired = true)]
		public UserDefinedListInformation VehicleMake { get; set; }

		[DataMember(IsRequired = true)]
		public UserDefinedListInformation VehicleModel { get; set; }

		/// <summary>
		/// The constructor leaves YardId at Guid.Empty, while Yards starts as an empty list.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> Yards { get; set; }
	}
}
