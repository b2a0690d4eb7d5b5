/*
 * Message pair for printing cash transaction card reports in a batch. The request sends typed
 * report parameters. The response returns many card records, plus loosely typed name and value
 * pairs and a UseImage flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class BatchPrintCashTransactionCardReportResponse : BaseResponse
	{
		public BatchPrintCashTransactionCardReportResponse()
		{
			// Both response lists start empty rather than null, so a handler can add rows without
			// first creating the lists.
			Report = new List<CashTransactionCardInformation>();
            Parameters = new List<KeyValuePair<string, object>>();
		}

		[DataMember(IsRequired = true)]
		public List<CashTransactionCardInformation> Report { get; set; }

		[DataMember(IsRequired = true)]
		public List<KeyValuePair<string, object>> Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public bool UseImage { get; set; }
	}

	[DataContract]
	public class BatchPrintCashTransactionCardReportRequest : BaseRequest
	{
		public BatchPrintCashTransactionCardReportRequest()
		{
			Parameters = new List<ReportParameterInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ReportParameterInformation> Parameters { get; set; }
	}
}
