/*
 * Requests sent transfers for one yard, given by YardId.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetSentTransfersForReceivedRequest : BaseRequest
	{
		public GetSentTransfersForReceivedRequest()
			: base()
		{
			// Stays Guid.Empty until the caller sets the yard.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }
	}
}
