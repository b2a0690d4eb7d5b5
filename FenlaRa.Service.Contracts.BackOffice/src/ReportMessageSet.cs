using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Get Weight Only Tickets Request
	/// </summary>
	public class GetWeightOnlyTicketsRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetWeightOnlyTicketsRequest()
		{
			// Starts empty; the report parameters are added by the caller before sending.
			Parameters = new List<ReportParameterInformation>();
		}

		/// <summary>
		/// List of parameters
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ReportParameterInformation> Parameters { get; set; }
	}

	/// <summary>
	/// Get Weight Only Tickets Response
	/// </summary>
	public class GetWeightOnlyTicketsResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetWeightOnlyTicketsResponse()
		{
			// Both lists start empty so a report with no rows still serializes as empty lists.
			ReportData = new List<WeigthOnlyTicketReportInformation>();
			DateRange = new List<ReportExtendedDateInfo>();
		}

		/// <summary>
		/// Report Date Range
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ReportExtendedDateInfo> DateRange { get; set; }

		/// <summary>
		/// List of results
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<WeigthOnlyTicketReportInformation> ReportData { get; set; }
	}
}
