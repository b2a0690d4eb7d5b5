/*
 * Request and response for the dashboard's cash drawer status. The request names one yard by Guid,
 * which stays Guid.Empty until set. The response returns a list of
 * DashboardDrawerStatusInformation entries that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetDashboardCashDrawerStatusRequest : BaseRequest
	{
		public GetDashboardCashDrawerStatusRequest()
		{
			YardId = Guid.Empty;
		}


		[DataMember(IsRequired = true)]
		public Guid YardId
		{
			get;
			set;
		}
	}

	public class GetDashboardCashDrawerStatusResponse : BaseResponse
	{
		public GetDashboardCashDrawerStatusResponse()
		{
			DrawerStatusList = new List<DashboardDrawerStatusInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<DashboardDrawerStatusInformation> DrawerStatusList
		{
			get;
			set;
		}
	}
}
