using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Search Driver Request
	/// </summary>
	[DataContract]
	public class SearchDriverRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SearchDriverRequest()
		{
			// DataContractSerializer does not run constructors when it reads a message, so these
			// defaults only apply to requests built in code; incoming values come from the wire.
			SearchText = string.Empty;
			IncludeInactive = false;
			// Starts empty rather than null so callers can add yard ids without a null check.
			Yards = new List<Guid>();
		}

		/// <summary>
		/// Search Text
		/// </summary>
		[DataMember(IsRequired=true)]
		public string SearchText { get; set; }

		/// <summary>
		/// List of Yard Ids
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Yards { get; set; }

		/// <summary>
		/// Include Inactive Parts of query
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool IncludeInactive { get; set; }
	}

	/// <summary>
	/// Search Driver Response
	/// </summary>
	[DataContract]
	public class SearchDriverResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SearchDriverResponse()
		{
			// Starts empty so a response with no matches carries an empty list, not null.
			Drivers = new List<DriverListInformation>();
		}

		/// <summary>
		/// Driver List
		/// </summary>
		[DataMember(IsRequired=true)]
		public List<DriverListInformation> Drivers { get; set; }
	}

	/// <summary>
	/// Driver By Id Request
	/// </summary>
	public class GetDriverByIdsRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetDriverByIdsRequest()
		{
			// An empty list is a valid request; it means no ids were asked for.
			Ids = new List<Guid>();
		}

		/// <summary>
		/// Ids
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Ids { get; set; }
	}

	/// <summary>
	/// Driver By Ids Response
	/// </summary>
	public class GetDriverByIdsResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetDriverByIdsResponse()
		{
			// Starts empty, so a call that finds none of the ids still returns a list.
			Drivers = new List<DriverListInformation>();
		}

		/// <summary>
		/// List of found drivers
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<DriverListInformation> Drivers { get; set; }
	}

	/// <summary>
	/// Get Driver Trips By Date Request
	/// </summary>
	public class GetDriverTripsByDateRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetDriverTripsByDateRequest()
		{
			// Guid.Empty means no driver has been chosen yet; callers set the real id before
			// sending.
			DriverId = Guid.Empty;
			// DateTime.Now is local machine time, so the default date depends on the caller's time
			// zone and includes the time of day.
			Date = DateTime.Now;
		}

		/// <summary>
		/// Driver Id
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid DriverId { get; set; }

		/// <summary>
		/// Date
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime Date { get; set; }
	}

	/// <summary>
	/// Get Driver Trips By Date Response
	/// </summary>
	public class GetDriverTripsByDateResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetDriverTripsByDateResponse()
		{
			// Starts empty so a driver with no trips that day gets an empty list.
			Trips = new List<DispatchTripListInformation>();
		}

		/// <summary>
		/// Trips
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<DispatchTripListInformation> Trips { get; set; }
	}
}
