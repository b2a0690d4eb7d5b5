using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	/// <summary>
	/// Class for requesting the closed drawer report
	/// </summary>
	public class GetClosedDrawerReportRequest : BaseRequest
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetClosedDrawerReportRequest"/> class.
		/// </summary>
		public GetClosedDrawerReportRequest()
		{
			// Filters travel as report parameters; an empty list sends no filter.
			Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
		}
        /// <summary>
        /// List of report parameters used to send filter selections to the service
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

	/// <summary>
	/// Class for responding to the closed drawer report request
	/// </summary>
	public class GetClosedDrawerReportResponse : BaseResponse
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetClosedDrawerReportResponse"/> class.
		/// </summary>
		public GetClosedDrawerReportResponse()
		{
			// Starts as an empty list, so no closed drawers gives an empty list, not null.
			MasterReportClosedDrawer = new System.Collections.Generic.List<ClosedDrawerReportInformation>();
		}
        /// <summary>
        /// The list of closed drawer reports
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<ClosedDrawerReportInformation> MasterReportClosedDrawer { get; set; }
    }
}
