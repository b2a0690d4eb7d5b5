/*
 * Holds the inputs of a batch check ticket approval report: a date, an account type, yards, an
 * optional currency and two mode flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	public class BatchCheckTicketApprovalReportRequest
		: BaseRequest
	{
		public BatchCheckTicketApprovalReportRequest()
			: base()
		{
			// Both mode flags start false.
			IsByChecksOnly = false;
			IsByDueDate = false;
			Date = DateHelper.Now();
			AccountTypeId = Guid.Empty;
			YardIds = new List<Guid>();
			// CurrencyId is nullable and starts null, while AccountTypeId starts as Guid.Empty.
			CurrencyId = null;
		}

		[DataMember(IsRequired = true)]
		public Guid AccountTypeId { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime Date { get; set; }

		[DataMember(IsRequired = true)]
		public bool IsByChecksOnly { get; set; }

		[DataMember(IsRequired = true)]
		public bool IsByDueDate { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> YardIds { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? CurrencyId { get; set; }
	}
}
