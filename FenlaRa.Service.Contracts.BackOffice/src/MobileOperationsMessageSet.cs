/*
 * Three request and response pairs carry the mobile lookups: a driver id fetches dispatch
 * information, a trip id fetches one trip, and a work order id fetches one work order. Each
 * request starts with its id set to Guid.Empty, and each response starts with a new, empty
 * information object. This means a newly built response has a payload before any property is
 * assigned.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetMobileDispatchInformationRequest : BaseRequest
	{
		public GetMobileDispatchInformationRequest()
		{
			DriverId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid DriverId { get; set; }
	}

	public class GetMobileDispatchInformationResponse : BaseResponse
	{
		public GetMobileDispatchInformationResponse()
		{
			// The payload is built up front so code that reads a new response can use it without a
			// null check.
			this.MobileDispatchInformation = new MobileDispatchInformation();
		}

		[DataMember(IsRequired = true)]
		public MobileDispatchInformation MobileDispatchInformation { get; set; }
	}

	public class GetMobileTripRequest : BaseRequest
	{
		public GetMobileTripRequest()
		{
			TripId = Guid.Empty;
		}
		[DataMember(IsRequired = true)]
		public Guid TripId { get; set; }
	}

	public class GetMobileTripResponse : BaseResponse
	{
		public GetMobileTripResponse()
		{
			this.MobileDispatchTripInformation = new MobileDispatchTripInformation();
		}
		[DataMember(IsRequired = true)]
		public MobileDispatchTripInformation MobileDispatchTripInformation { get; set; }
	}

	public class GetMobileWorkOrderRequest : BaseRequest
	{
		public GetMobileWorkOrderRequest()
		{
			WorkOrderId = Guid.Empty;
		}
		[DataMember(IsRequired = true)]
		public Guid WorkOrderId { get; set; }
	}

	public class GetMobileWorkOrderResponse : BaseResponse
	{
		public GetMobileWorkOrderResponse()
		{
			this.MobileWorkOrderInformation = new MobileWorkOrderInformation();
		}
		[DataMember(IsRequired = true)]
		public MobileWorkOrderInformation MobileWorkOrderInformation { get; set; }

	}
}
