/*
 * Defines a serializable response whose only added member is a report object of
 * ClosedTicketsByDateReportInformation rows, along with whatever BaseResponse supplies.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region Get Tickets By Closed Date Report

	public class GetTicketsByClosedDateReportResponse : BaseResponse
	{
		public GetTicketsByClosedDateReportResponse()
			: base()
		{
			// A new report object is created up front, so the member is not null on a freshly
			// built response.
			TicketsByClosedDate = new ReportInformation<ClosedTicketsByDateReportInformation>();
		}

		[DataMember(IsRequired = true)]
		public ReportInformation<ClosedTicketsByDateReportInformation> TicketsByClosedDate
		{ get; set; }
	}

	#endregion
}
