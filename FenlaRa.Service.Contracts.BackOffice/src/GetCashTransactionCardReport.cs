/*
 * Message pair for a single cash transaction card report. Unlike the batch version, the response
 * holds one CashTransactionCardInformation instead of a list, alongside name and value parameters
 * and a UseImage flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class CashTransactionCardReportResponse : BaseResponse
	{
		public CashTransactionCardReportResponse()
		{
			// Report starts as an empty object, so a response built in code is not null here
			// unless a handler sets it so.
			Report = new CashTransactionCardInformation();
            Parameters = new List<KeyValuePair<string, object>>();
		}

		[DataMember(IsRequired = true)]
		public CashTransactionCardInformation Report { get; set; }

		[DataMember(IsRequired = true)]
		public List<KeyValuePair<string, object>> Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public bool UseImage { get; set; }
	}

	[DataContract]
	public class CashTransactionCardReportRequest : BaseRequest
	{
		public CashTransactionCardReportRequest()
		{
			Parameters = new List<ReportParameterInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ReportParameterInformation> Parameters { get; set; }
	}
}
