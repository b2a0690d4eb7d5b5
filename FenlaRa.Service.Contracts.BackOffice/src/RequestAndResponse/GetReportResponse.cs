/*
 * Returns one ReportInformation. The constructor creates an empty instance, so an unfilled reply
 * sends a blank report rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetReportResponse : BaseResponse
	{
		public GetReportResponse()
		{
			ReportInformation = new ReportInformation();
		}

		[DataMember(IsRequired = true)]
		public ReportInformation ReportInformation { get; set; }
	}
}
