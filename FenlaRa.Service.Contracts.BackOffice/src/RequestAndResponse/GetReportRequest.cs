/*
 * Asks for one report by ReportId, which stays Guid.Empty until set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetReportRequest : BaseRequest
	{
		public GetReportRequest()
		{
			ReportId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid ReportId { get; set; }
	}
}
