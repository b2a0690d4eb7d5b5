/*
 * Message pair for the customer EzCash postcard report, built like the other report contracts
 * here. Typed ReportParameterInformation entries go in, and report rows come back with name and
 * value pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class CustomerEzCashPostcardReportResponse : BaseResponse
	{
		public CustomerEzCashPostcardReportResponse()
		{
			// Both response lists start empty rather than null.
			Report = new List<CustomerEzCashPostcardReportInformation>();
            Parameters = new List<KeyValuePair<string, object>>();
		}

		[DataMember(IsRequired = true)]
        public List<CustomerEzCashPostcardReportInformation> Report { get; set; }

		[DataMember(IsRequired = true)]
		public List<KeyValuePair<string, object>> Parameters { get; set; }
	}

	public class CustomerEzCashPostcardReportRequest : BaseRequest
	{
		public CustomerEzCashPostcardReportRequest()
		{
			Parameters = new List<ReportParameterInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ReportParameterInformation> Parameters { get; set; }
	}
}
