using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	/// <summary>
	/// Request for getting the cleared un cleared payment report
	/// </summary>
	public class GetClearedUnClearedPaymentExtendedRequest :
		GetClearedUnClearedPaymentReportRequest
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetClearedUnClearedPaymentExtendedRequest"/> class.
		/// </summary>
		public GetClearedUnClearedPaymentExtendedRequest()
		{
			// Paging starts at 0; with Take also 0 no page limit has been set.
			CurrentPage = 0;
			// 0 means no page size was given.
			Take = 0;
			// When true, the caller wants only RecordCount and not the rows.
			GetRecordCount = false;
		}

		/// <summary>
		/// Current page of the record set that we want, used for OData limitation
		/// to return 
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
	/// Response for getting the cleared un cleared payment report
	/// </summary>
	public class GetClearedUnClearedPaymentExtendedResponse :
		GetClearedUnClearedPaymentReportResponse
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetClearedUnClearedPaymentExtendedResponse"/> class.
		/// </summary>
		public GetClearedUnClearedPaymentExtendedResponse()
		{
			// Filled only when the count is asked for; otherwise it stays 0.
			RecordCount = 0;
		}
        /// <summary>
        /// The number of records
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }

	/// <summary>
	/// Class for requesting the cleared un cleared payment report
	/// </summary>
	public class GetClearedUnClearedPaymentReportRequest : BaseRequest
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetClearedUnClearedPaymentReportRequest"/> class.
		/// </summary>
		public GetClearedUnClearedPaymentReportRequest()
		{
			// Filters go in as report parameters; an empty list means no filter was picked.
			Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
		}
        /// <summary>
        /// List of report parameters used to send filter selections to the service
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

	/// <summary>
	/// Class for responding to the cleared un cleared payment report request
	/// </summary>
	public class GetClearedUnClearedPaymentReportResponse : BaseResponse
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GetClearedUnClearedPaymentReportResponse"/> class.
		/// </summary>
		public GetClearedUnClearedPaymentReportResponse()
		{
			// Pre-built report holder so callers never meet a null report.
			ClearedUnClearedPayments = new ReportInformation<ClearedUnClearedPaymentsInformation>();
		}
        /// <summary>
        /// The cleared and uncleared payments report
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<ClearedUnClearedPaymentsInformation> ClearedUnClearedPayments { get; set; }
    }
}
