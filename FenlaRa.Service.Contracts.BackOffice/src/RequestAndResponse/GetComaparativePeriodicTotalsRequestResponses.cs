using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	/// <summary>
	/// Request for getting the comparative periodic totals report
	/// </summary>
	public class GetComparativePeriodicTotalsExtendedRequest :
		GetComparativePeriodicTotalsReportRequest
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetComparativePeriodicTotalsExtendedRequest"/> class.
		/// </summary>
		public GetComparativePeriodicTotalsExtendedRequest()
		{
			// Zero for both CurrentPage and Take leaves paging unset.
			CurrentPage = 0;
			// 0 means no page size was given.
			Take = 0;
			// When true, only RecordCount is wanted, not the report rows.
			GetRecordCount = false;
		}

		/// <summary>
		/// Current page of the record set that we want, used for OData limitation to return 
		/// only a certain number of items from a certain point
		/// </summary>
		[DataMember(IsRequired = true)]
		public int CurrentPage { get; set; }

		/// <summary>
		/// Number of records to return, used for OData limitation to return
		/// only a certain number of items from a certain point
		/// </summary>
		[DataMember(IsRequired = true)]
		public int Take { get; set; }

		/// <summary>
		/// Should we only get a record count and not a list
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool GetRecordCount { get; set; }
	}

	/// <summary>
	/// Response for getting the comparative periodic totals report
	/// </summary>
	public class GetComparativePeriodicTotalsExtendedResponse : 
		GetComparativePeriodicTotalsReportResponse
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetComparativePeriodicTotalsExtendedResponse"/> class.
		/// </summary>
		public GetComparativePeriodicTotalsExtendedResponse()
		{
			// Stays 0 unless a record count was asked for.
			RecordCount = 0;
		}
        /// <summary>
        /// The number of records
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }

	/// <summary>
	/// Class used for request for the comparative periodic totals report
	/// </summary>
	public class GetComparativePeriodicTotalsReportRequest : BaseRequest
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetComparativePeriodicTotalsReportRequest"/> class.
		/// </summary>
		public GetComparativePeriodicTotalsReportRequest()
		{
			// Filters go in as report parameters; an empty list sends no filter.
			Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
		}
        /// <summary>
        /// List of report parameters used to send filter selections to the service
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

	/// <summary>
	/// Class used for response for the comparative periodic totals report
	/// </summary>
	public class GetComparativePeriodicTotalsReportResponse : BaseResponse
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetComparativePeriodicTotalsReportResponse"/> class.
		/// </summary>
		public GetComparativePeriodicTotalsReportResponse()
		{
			// Pre-built so the report is never null, even when the call fails.
			PeriodicTotals = new ReportInformation<ComparativePeriodicTotalsReportInformation>();
		}
        /// <summary>
        /// The comparative periodic totals report
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<ComparativePeriodicTotalsReportInformation> PeriodicTotals { get; set; }
    }
}
