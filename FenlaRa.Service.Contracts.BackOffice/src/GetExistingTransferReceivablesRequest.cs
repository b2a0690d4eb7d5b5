/*
 * Requests existing transfer receivables for one yard, given by YardId.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetExistingTransferReceivablesRequest : BaseRequest
	{
		public GetExistingTransferReceivablesRequest()
			: base()
		{
			// Stays Guid.Empty until the caller sets the yard.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }
	}
}
